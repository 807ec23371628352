// Stand-in for Unity's engine (UnityEngine): the frame loop, scenes, physics triggers, input, GUI and the static classes
// that House Rush's scripts call. Engine is the host's side: it registers scene builders, runs frames and clicks buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> gui = new List<string>();
		internal static string click;
		internal static List<Call> invokes = new List<Call>();
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<MonoBehaviour> waking;

		internal class Call
		{
			internal MonoBehaviour behaviour;
			internal string name;
			internal double due;
			internal float rate;
		}

		internal class Routine
		{
			internal MonoBehaviour behaviour;
			internal IEnumerator steps;
			internal double due;
		}

		public static void Load(int level)
		{
			Application.levelToLoad = -1;
			objects.FindAll(g => !g.kept).ForEach(Remove);
			waking = new List<MonoBehaviour>();
			scenes[level]();
			Application.loadedLevel = level;
			List<MonoBehaviour> woken = waking;
			waking = null;
			woken.ForEach(b => b.Send("Awake"));
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02) && !Application.hasQuit; i++)
				Frame();
		}

		public static void Click(string label)
		{
			click = label;
			Frame();
		}

		public static void Frame()
		{
			float delta = 0.02f * Time.timeScale;
			Time.time += 0.02 * Time.timeScale;
			Input.NextFrame();
			GameObject[] live = Live();
			foreach (GameObject g in live)
				if (g.rigidbody != null)
					g.transform.position += g.rigidbody.velocity * delta;
			Triggers(live);
			foreach (Call call in invokes.ToArray())
				if (call.due <= Time.time + 1e-6 && invokes.Contains(call))
				{
					call.due += call.rate;
					call.behaviour.Send(call.name);
				}
			MonoBehaviour[] behaviours = Behaviours(Live());
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in behaviours)
				b.Send("Update");
			foreach (Routine routine in routines.ToArray())
				if (routine.due <= Time.time + 1e-6)
					Resume(routine);
			gui.Clear();
			foreach (MonoBehaviour b in Behaviours(Live()))
				b.Send("OnGUI");
			click = null;
			objects.FindAll(g => g.destroyed).ForEach(Remove);
			if (Application.levelToLoad >= 0)
				Load(Application.levelToLoad);
		}

		internal static void Awake(Component component)
		{
			if (component is MonoBehaviour b)
				if (waking != null)
					waking.Add(b);
				else
					b.Send("Awake");
		}

		internal static GameObject Clone(GameObject original, Vector3 position)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.components = original.components.Select(c => c.Copy(clone)).ToList();
			clone.transform.position = position;
			clone.components.ToList().ForEach(Awake);
			return clone;
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (routine.steps.MoveNext())
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.due = Time.time + (wait == null ? 0 : wait.seconds);
				routines.Add(routine);
			}
		}

		static void Remove(GameObject g)
		{
			objects.Remove(g);
			invokes.RemoveAll(c => c.behaviour.gameObject == g);
			routines.RemoveAll(r => r.behaviour.gameObject == g);
		}

		static GameObject[] Live()
		{
			return objects.FindAll(g => g.activeSelf && !g.destroyed).ToArray();
		}

		static MonoBehaviour[] Behaviours(GameObject[] live)
		{
			return live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		// Every collider is a box of localScale around its position; a pair enters when the boxes begin to overlap.
		static void Triggers(GameObject[] live)
		{
			Collider[] colliders = live.Select(g => g.collider).Where(c => c != null).ToArray();
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody != null || b.rigidbody != null) && !ignored.Contains((a, b)) && Overlap(a.transform, b.transform))
					{
						overlapping.Add((a, b));
						if (!touching.Contains((a, b)))
							entered.Add((a, b));
					}
				}
			touching = overlapping;
			foreach ((Collider a, Collider b) in entered)
			{
				foreach (MonoBehaviour m in Behaviours(new[] { a.gameObject }))
					m.Send("OnTriggerEnter", b);
				foreach (MonoBehaviour m in Behaviours(new[] { b.gameObject }))
					m.Send("OnTriggerEnter", a);
			}
		}

		static bool Overlap(Transform a, Transform b)
		{
			Vector3 gap = a.position - b.position, reach = (a.localScale + b.localScale) * 0.5f;
			return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Unlike Unity's public float Time.time, this clock is internal and a double, so game
		/// scripts cannot read it.
		/// </summary>
		internal static double time;
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
		public static Vector3 mousePosition;
		static HashSet<string> up = new HashSet<string>();

		/// <summary>
		/// Returns exactly the value the host stored, or 0 if there is none. Unity's GetAxis
		/// smooths keyboard axes instead.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			axes.TryGetValue(axisName, out float value);
			return value;
		}

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return up.Contains(buttonName);
		}

		public static bool GetMouseButton(int button)
		{
			return held.Contains("Mouse" + button);
		}

		public static void Release(string buttonName)
		{
			held.Remove(buttonName);
			released.Add(buttonName);
		}

		internal static void NextFrame()
		{
			up = released;
			released = new HashSet<string>();
		}
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			Engine.ignored.Add((collider1, collider2));
			Engine.ignored.Add((collider2, collider1));
		}
	}

	public static class GUI
	{
		public static Color backgroundColor, contentColor;

		public static void Box(Rect position, string text)
		{
			Engine.gui.Add("Box: " + text);
		}

		/// <summary>
		/// The style is ignored here, whereas Unity draws the box with it.
		/// </summary>
		public static void Box(Rect position, string text, GUIStyle style)
		{
			Box(position, text);
		}

		public static void Label(Rect position, string text)
		{
			Engine.gui.Add("Label: " + text);
		}

		/// <summary>
		/// Gives true only when the host clicked this exact text during the frame, and only for the
		/// first such button. Unity answers to a mouse click inside position, which this stub
		/// ignores.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Engine.gui.Add("Button: " + text);
			if (Engine.click != text)
				return false;
			Engine.click = null;
			return true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768, whereas Unity reports the real window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool hasQuit;
		internal static int levelToLoad = -1;

		public static void LoadLevel(int index)
		{
			levelToLoad = index;
		}

		public static void Quit()
		{
			hasQuit = true;
		}
	}
}
