/*
 * Builds each scene's objects in code and gives the builders to Engine, which calls scenes[level]
 * while loading. The game scene wires up a camera, the player with its lazer prefab and textures,
 * four walls, four spawn points sharing two enemy prefabs, a power-up spawner with four prefabs,
 * the HUD and the pause object.
 */
using System;
using UnityEngine;

// The host's part: the three scenes that Unity would load from files, built in code.
public static class Scenes
{
	public static void Register()
	{
		// The array order fixes the level numbers: Menu is 0, Game 1 and Instructions 2, which
		// LoadLevel calls and the tests depend on.
		Engine.scenes = new Action[] { Menu, Game, Instructions };
	}

	public static void Menu()
	{
		new GameObject("Menu").AddComponent<Menu_beh>();
		new GameObject("Music").AddComponent<Music_beh>().SoundClip = new AudioClip { name = "Music" };
	}

	public static void Instructions()
	{
		new GameObject("Instructions").AddComponent<Instructions_beh>();
	}

	public static void Game()
	{
		// Inside Engine.Load, the Awake calls for the added behaviours wait until the whole
		// builder has run, so the fields set below are already in place when Awake runs.
		Camera camera = Make("Main Camera", 1, typeof(Camera)).GetComponent<Camera>();
		camera.transform.position = new Vector3(0, 40, 0);
		Player_beh player = Make("Player", 1, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(Player_beh)).GetComponent<Player_beh>();
		player.playerSpeed = 10;
		player.bulletFrequency = 0.3f;
		player.bulletSpeed = 20;
		player.laserObj = Prefab("Lazer", 0.2f, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(Lazer_beh));
		player.theCamera = camera;
		player.norTexture = new Texture2D { name = "norTexture" };
		player.invincibleTexture = new Texture2D { name = "invincibleTexture" };
		player.renderer.material.mainTexture = player.norTexture;
		// Four walls at ±20 on x and z, each 41 long, enclose the area. They have no Rigidbody, so
		// Engine reports only their overlaps with objects that have one.
		Wall(new Vector3(20, 0, 0), new Vector3(1, 40, 41));
		Wall(new Vector3(-20, 0, 0), new Vector3(1, 40, 41));
		Wall(new Vector3(0, 0, 20), new Vector3(41, 40, 1));
		Wall(new Vector3(0, 0, -20), new Vector3(41, 40, 1));
		GameObject enemy = Prefab("Enemy", 1, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(Enemy_beh));
		GameObject enemy2 = Prefab("Enemy", 1, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(Enemy2_beh));
		// The third enemy prefab is reachable only through the first prefab's spawnObj2. No spawn
		// point is given it.
		enemy.GetComponent<Enemy_beh>().spawnObj2 = Prefab("Enemy", 1, typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(Enemy3_beh));
		SpawnPoint(15, 15, enemy);
		SpawnPoint(-15, -15, enemy);
		SpawnPoint(15, -15, enemy2);
		SpawnPoint(-15, 15, enemy2);
		PowerUp_beh powerUps = Make("PowerUps", 1, typeof(PowerUp_beh)).GetComponent<PowerUp_beh>();
		powerUps.spawnPU1 = Prefab("FastGunSpeed", 1, typeof(Collider), typeof(Renderer), typeof(TimeLimitPowerUp_beh));
		powerUps.spawnPU2 = Prefab("SlowEnemies", 1, typeof(Collider), typeof(Renderer), typeof(TimeLimitPowerUp_beh));
		powerUps.spawnPU3 = Prefab("Invincibility", 1, typeof(Collider), typeof(Renderer), typeof(TimeLimitPowerUp_beh));
		powerUps.spawnPU4 = Prefab("Multibullets", 1, typeof(Collider), typeof(Renderer), typeof(TimeLimitPowerUp_beh));
		Make("HUD", 1, typeof(ScoresLives_beh)).GetComponent<ScoresLives_beh>().guiStyle = new GUIStyle();
		Make("Pause", 1, typeof(Pause_beh));
	}

	static GameObject Make(string name, float size, params Type[] components)
	{
		GameObject made = new GameObject(name);
		made.transform.localScale = new Vector3(size, size, size);
		foreach (Type component in components)
			made.AddComponent(component);
		return made;
	}

	static GameObject Prefab(string name, float size, params Type[] components)
	{
		GameObject prefab = Make(name, size, components);
		// Switching the template off keeps it out of Engine's live set, so it neither updates nor
		// triggers. Clones are new GameObjects and start active.
		prefab.SetActive(false);
		return prefab;
	}

	static void Wall(Vector3 position, Vector3 size)
	{
		GameObject wall = Make("Wall", 1, typeof(Collider));
		wall.transform.position = position;
		wall.transform.localScale = size;
	}

	static void SpawnPoint(float x, float z, GameObject enemy)
	{
		SpawnPoint_beh point = Make("SpawnPoint", 1, typeof(SpawnPoint_beh)).GetComponent<SpawnPoint_beh>();
		point.transform.position = new Vector3(x, 0, z);
		point.spawnObj = enemy;
		point.spawnInterval = 5;
	}
}
