/*
 * Runs the game as a console loop: it registers the scenes, loads scene 0, runs one frame and
 * prints the screen, then handles one command per line until input ends or the game quits. Only
 * wait and click advance frames and print; axis, hold, release and mouse just change Input for
 * later frames.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		Engine.Frame();
		Show();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps everything after the first space in words[1],
			// so a label with spaces such as PLAY GAME! stays whole.
			string[] words = line.Trim().Split(' ', 2);
			string[] values = words.Length > 1 ? words[1].Split(' ') : new string[0];
			switch (words[0])
			{
				case "wait":
					Engine.Run(float.Parse(values[0]));
					Show();
					break;
				case "click":
					Engine.Click(words[1]);
					// Click's own frame may end by loading a scene. This second frame lets that
					// scene's behaviours start and draw their GUI before Show prints them.
					Engine.Frame();
					Show();
					break;
				case "axis":
					Input.axes[values[0]] = float.Parse(values[1]);
					break;
				case "hold":
					Input.held.Add(values[0]);
					break;
				case "release":
					Input.Release(values[0]);
					break;
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(values[0]), float.Parse(values[1]), 0);
					break;
				default:
					Console.WriteLine("commands: wait S, click TEXT, axis NAME V, hold NAME, release NAME, mouse X Y");
					break;
			}
		}
	}

	static void Show()
	{
		Engine.gui.ForEach(Console.WriteLine);
		foreach (GameObject g in Engine.objects)
		{
			Renderer renderer = g.renderer;
			AudioSource audio = g.GetComponent<AudioSource>();
			if (g.activeSelf && renderer != null && renderer.enabled)
				Console.WriteLine("{0} at {1}{2}", g.name, g.transform.position, renderer.material.mainTexture == null ? "" : " " + renderer.material.mainTexture.name);
			if (audio != null && audio.isPlaying)
				Console.WriteLine("{0} plays {1}{2}", g.name, audio.clip.name, audio.loop ? ", looped" : "");
		}
		Console.WriteLine();
	}
}
