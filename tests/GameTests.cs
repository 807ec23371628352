/*
 * Checks the game through the stub engine. Each test loads a scene, drives frames with Frame, Run,
 * Click or Until, and reads Engine.objects, Engine.gui and the game's static fields. Parallel runs
 * are disabled because the engine, Input and the game's counters are static and shared by every
 * test. Load resets input and the game's flags and speeds, but not Lazer_beh.score or
 * Player_beh.lives.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// On the 1024 by 768 screen this point sits on the centre line (y 384) and far right of centre
	/// (x 512), so aiming there should send lazers toward +x.
	/// </summary>
	static readonly Vector3 right = new Vector3(1000, 384, 0);

	static void Load(int level)
	{
		// Static input survives from the previous test, so it is cleared before every load.
		Input.axes.Clear();
		Input.held.Clear();
		Input.released.Clear();
		Player_beh.multib = false;
		Enemy_beh.enemySpeed = Enemy2_beh.enemySpeed = 10;
		ScoresLives_beh.Invincible = ScoresLives_beh.GunSpeed = ScoresLives_beh.EnemySlow = ScoresLives_beh.Multibullets = false;
		Application.hasQuit = false;
		Scenes.Register();
		Engine.Load(level);
	}

	/// <summary>
	/// Takes the first T on each active object only, so inactive prefabs are skipped.
	/// </summary>
	static T[] All<T>() where T : Component
	{
		return Engine.objects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>
	/// Unlike All, this includes inactive objects. Clones are told apart by the (Clone) suffix that
	/// Engine.Clone adds.
	/// </summary>
	static GameObject[] Named(string name)
	{
		return Engine.objects.Where(g => g.name == name).ToArray();
	}

	static GameObject Player { get { return GameObject.Find("Player"); } }

	static GameObject Put(GameObject prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Finds the first spawn point whose prefab carries T. First throws if none does.
	/// </summary>
	static GameObject EnemyPrefab<T>() where T : Component
	{
		return Engine.objects.Select(g => g.GetComponent<SpawnPoint_beh>()).First(p => p != null && p.spawnObj.GetComponent<T>() != null).spawnObj;
	}

	static GameObject Enemy3Prefab { get { return EnemyPrefab<Enemy_beh>().GetComponent<Enemy_beh>().spawnObj2; } }

	/// <summary>
	/// Drops a clone of the chosen power-up onto the player and runs one frame, so the box overlap
	/// is seen and OnTriggerEnter is sent.
	/// </summary>
	static void Take(Func<PowerUp_beh, GameObject> powerUp)
	{
		Put(powerUp(All<PowerUp_beh>()[0]), Player.transform.position);
		Engine.Frame();
	}

	/// <summary>
	/// Runs at most seconds / 0.02 frames, stopping early once done holds. For example, 0.4 s
	/// allows up to 20 frames. The final call reports whether the condition was met.
	/// </summary>
	static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / 0.02f && !done(); i++)
			Engine.Frame();
		return done();
	}

	/// <summary>
	/// Their queued InvokeRepeating calls still come due, but Send skips inactive objects, so no
	/// more enemies appear.
	/// </summary>
	static void StopSpawning()
	{
		All<SpawnPoint_beh>().ToList().ForEach(p => p.gameObject.SetActive(false));
	}

	/// <summary>
	/// Measures only on the x–z plane and ignores height.
	/// </summary>
	static float Distance(GameObject a, GameObject b)
	{
		Vector3 gap = a.transform.position - b.transform.position;
		return (float)Math.Sqrt(gap.x * gap.x + gap.z * gap.z);
	}

	[Fact]
	public void MenuShowsItsButtonsAndLeadsToTheGameAndTheInstructions()
	{
		Load(0);
		// A frame is needed before reading Engine.gui, because OnGUI runs only inside Frame.
		Engine.Frame();
		Assert.Equal(new[] { "Box: Menu", "Button: PLAY GAME!", "Button: Instructions", "Button: Quit" }, Engine.gui);
		// Setting timeScale to 0 first shows that PLAY GAME! restores it to 1.
		Time.timeScale = 0;
		Engine.Click("PLAY GAME!");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Load(0);
		Engine.Click("Instructions");
		Assert.Equal(2, Application.loadedLevel);
		Load(0);
		Engine.Click("Quit");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void InstructionsShowTheControlsAndLeadBack()
	{
		Load(2);
		Engine.Frame();
		Assert.Contains("Label: Mouse1 or Spacebar - Shoot", Engine.gui);
		Assert.Contains("Label: Escape - Pause", Engine.gui);
		Engine.Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);
		Load(2);
		Time.timeScale = 0;
		Engine.Click("PLAY GAME!");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Load(2);
		Engine.Click("Quit");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void PlayerMovesWithTheAxesAndWrapsAtTheWall()
	{
		Load(1);
		// At speed 10, one second (50 frames of 0.02) puts the player near x 10. The next second
		// would pass x 19, where the box enters the wall at x 20, and the test expects the player
		// to reappear between -19 and -18.
		Input.axes["Horizontal"] = 1;
		Engine.Run(1);
		Assert.InRange(Player.transform.position.x, 9.5f, 10.5f);
		Engine.Run(1);
		Assert.InRange(Player.transform.position.x, -19, -18);
	}

	[Fact]
	public void ShootingSendsLazersTowardTheMouseUntilTheWall()
	{
		Load(1);
		Input.mousePosition = right;
		Input.held.Add("Shoot");
		Engine.Run(1);
		GameObject[] lazers = Named("Lazer(Clone)");
		Assert.NotEmpty(lazers);
		Assert.All(lazers, l => Assert.True(l.transform.position.x > 0 && l.rigidbody.velocity.x > 19.9f));
		// After shooting stops, 1.5 s gives every lazer at speed 20 time to reach a wall and be
		// removed.
		Input.held.Clear();
		Engine.Run(1.5f);
		Assert.Empty(Named("Lazer(Clone)"));
		Player_beh.multib = true;
		Input.held.Add("Mouse0");
		// With multib set, one shot is expected within 0.4 s, a little over the 0.3 s
		// bulletFrequency, and to produce three lazers at once.
		Assert.True(Until(() => Named("Lazer(Clone)").Length > 0, 0.4f));
		Assert.Equal(3, Named("Lazer(Clone)").Length);
	}

	[Fact]
	public void SpawnPointsCloneEnemiesAndQuickenEveryFifteenSeconds()
	{
		Load(1);
		SpawnPoint_beh point = All<SpawnPoint_beh>()[0];
		float interval = point.spawnInterval;
		// Two frames are enough for each of the four spawn points to clone one enemy at z ±15. The
		// interval is already 0.05 below the configured 5.
		Engine.Run(0.04f);
		GameObject[] enemies = Named("Enemy(Clone)");
		Assert.Equal(4, enemies.Length);
		Assert.All(enemies, e => Assert.Equal(15, Math.Abs(e.transform.position.z)));
		Assert.Equal(interval - 0.05f, point.spawnInterval, 4);
		Engine.Run(5);
		Assert.Equal(8, Named("Enemy(Clone)").Length);
		// By about 15 s from the load, the interval is expected to have dropped by a second 0.05.
		Engine.Run(10);
		Assert.Equal(interval - 0.1f, point.spawnInterval, 4);
	}

	[Fact]
	public void EnemiesFleeAPlayerInTheCentreChaseOneOutsideAndWrapAtWalls()
	{
		Load(1);
		StopSpawning();
		GameObject player = Player;
		// The same three checks run for each enemy kind, including the one only reachable through
		// spawnObj2.
		foreach (GameObject prefab in new[] { EnemyPrefab<Enemy_beh>(), EnemyPrefab<Enemy2_beh>(), Enemy3Prefab })
		{
			player.transform.position = new Vector3(0, 0, 0);
			// The enemy starts about 5.7 away from a player at the centre, so a distance over 6
			// after 0.5 s means it moved away.
			GameObject enemy = Put(prefab, new Vector3(4, 0, 4));
			Engine.Run(0.5f);
			Assert.True(Distance(enemy, player) > 6);
			player.transform.position = new Vector3(-14, 0, -14);
			float away = Distance(enemy, player);
			Engine.Run(1.5f);
			Assert.True(Distance(enemy, player) < away - 2);
			player.transform.position = new Vector3(0, 0, 0);
			// At x 18.9 with speed 10, the enemy's box overlaps the wall at x 20 within two
			// frames, and the test expects it to be on the negative side afterwards.
			enemy.transform.position = new Vector3(18.9f, 0, 0);
			enemy.rigidbody.velocity = new Vector3(10, 0, 0);
			Engine.Run(0.04f);
			Assert.True(enemy.transform.position.x < 0);
			// The destroyed enemy is removed at the end of the next frame, so the next kind is
			// tested alone.
			UnityEngine.Object.Destroy(enemy);
		}
	}

	[Fact]
	public void ShootingAnEnemyScoresAndLeavesTwoMore()
	{
		Load(1);
		GameObject enemy = Put(EnemyPrefab<Enemy_beh>(), new Vector3(8, 0, 0));
		Input.mousePosition = right;
		Input.held.Add("Shoot");
		Assert.True(Until(() => Lazer_beh.score > 0, 2));
		Assert.Equal(1, Lazer_beh.score);
		Assert.DoesNotContain(enemy, Engine.objects);
		Assert.Equal(2, All<Enemy3_beh>().Length);
		// Score 1 comes from the first enemy. The two that appear must be gone within a second,
		// with the score reaching 3.
		Assert.True(Until(() => All<Enemy3_beh>().Length == 0, 1));
		Assert.Equal(3, Lazer_beh.score);
	}

	[Fact]
	public void EnemiesCostLivesUntilTheGameIsOver()
	{
		Load(1);
		StopSpawning();
		GameObject player = Player;
		GameObject enemy = Put(EnemyPrefab<Enemy_beh>(), player.transform.position);
		// An enemy placed on the player overlaps it in this one frame, costing one of five lives
		// and hiding the player.
		Engine.Frame();
		Assert.Equal(4, Player_beh.lives);
		Assert.False(player.renderer.enabled);
		UnityEngine.Object.Destroy(enemy);
		Engine.Run(2);
		Assert.True(player.renderer.enabled);
		Assert.Equal(0, player.transform.position.y);
		// A second-kind enemy touching the player is expected to leave lives at 4, score 1 and be
		// removed itself.
		enemy = Put(EnemyPrefab<Enemy2_beh>(), player.transform.position);
		Engine.Frame();
		Assert.Equal(4, Player_beh.lives);
		Assert.Equal(1, Lazer_beh.score);
		Assert.DoesNotContain(enemy, Engine.objects);
		Engine.Run(2);
		Player_beh.lives = 1;
		Put(EnemyPrefab<Enemy_beh>(), player.transform.position);
		Engine.Frame();
		Assert.True(Player_beh.gameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.False(player.renderer.enabled);
	}

	[Fact]
	public void APowerUpAppearsWithinAMinuteAndGoesSevenSecondsLaterButNoMultibulletsWhileTheyHold()
	{
		Load(1);
		// The inactive player cannot collect the power-up, so its timing can be watched alone.
		Player.SetActive(false);
		Engine.Run(14.9f);
		Assert.Empty(All<TimeLimitPowerUp_beh>());
		Assert.True(Until(() => All<TimeLimitPowerUp_beh>().Length > 0, 45.2f));
		GameObject powerUp = All<TimeLimitPowerUp_beh>()[0].gameObject;
		// Still present at 6.9 s and gone by 7.1 s, which pins its life to about 7 seconds.
		Engine.Run(6.9f);
		Assert.Contains(powerUp, Engine.objects);
		Engine.Run(0.2f);
		Assert.DoesNotContain(powerUp, Engine.objects);
		Player_beh.multib = true;
		// Engine.Load is called directly, not the helper, so multib stays true for this check.
		Engine.Load(1);
		Player.SetActive(false);
		Assert.True(Until(() => All<TimeLimitPowerUp_beh>().Length > 0, 60.1f));
		Assert.NotEqual("Multibullets(Clone)", All<TimeLimitPowerUp_beh>()[0].gameObject.name);
	}

	[Fact]
	public void PowerUpsTakenChangeTheGameAndFlashTheirText()
	{
		Load(1);
		Player_beh player = Player.GetComponent<Player_beh>();
		Take(p => p.spawnPU1);
		// One fire-rate pickup takes bulletFrequency from 0.3 to 0.23, and one slow pickup takes
		// the speeds from 10 to 7.
		Assert.Equal(0.23f, player.bulletFrequency, 4);
		Assert.Contains("Box: FIRE RATE INCREASED!", Engine.gui);
		Engine.Run(1);
		Take(p => p.spawnPU2);
		Assert.Equal(7, Enemy_beh.enemySpeed);
		Assert.Equal(7, Enemy2_beh.enemySpeed);
		Assert.Contains("Box: ENEMIES SLOWED!", Engine.gui);
		Engine.Run(1);
		Take(p => p.spawnPU3);
		Assert.Equal("invincibleTexture", player.renderer.material.mainTexture.name);
		Assert.Contains("Box: INVINCIBLE!", Engine.gui);
		// While invincible, an enemy on the player costs no life but still adds one to the score.
		Put(EnemyPrefab<Enemy_beh>(), player.transform.position);
		Engine.Frame();
		Assert.Equal(5, Player_beh.lives);
		Assert.Equal(1, Lazer_beh.score);
		Engine.Run(8);
		Assert.Equal("norTexture", player.renderer.material.mainTexture.name);
		Take(p => p.spawnPU4);
		Assert.True(Player_beh.multib);
		Assert.Contains("Box: MULTIBULLETS!", Engine.gui);
	}

	[Fact]
	public void PowerUpsStopAtTheirFloors()
	{
		Load(1);
		Player_beh player = Player.GetComponent<Player_beh>();
		// Four pickups step 0.3 by 0.07 to 0.23, 0.16 and 0.09, after which the rate stops at
		// 0.05. Three slow pickups reach 4, and the third would reach 1, so the speed stays at 4.
		for (int i = 0; i < 4; i++)
			Take(p => p.spawnPU1);
		Assert.Equal(0.05f, player.bulletFrequency, 4);
		for (int i = 0; i < 3; i++)
			Take(p => p.spawnPU2);
		Assert.Equal(4, Enemy_beh.enemySpeed);
		Assert.Equal(4, Enemy2_beh.enemySpeed);
		Load(1);
		// A further reduction would take 0.22 below 0.2. The test expects the interval to stop at
		// 0.2.
		All<SpawnPoint_beh>()[0].spawnInterval = 0.22f;
		Engine.Frame();
		Assert.Equal(0.2f, All<SpawnPoint_beh>()[0].spawnInterval);
	}

	[Fact]
	public void EnemyTwoDiesAtTheSecondHit()
	{
		Load(1);
		GameObject lazer = Player.GetComponent<Player_beh>().laserObj;
		GameObject enemy = Put(EnemyPrefab<Enemy2_beh>(), new Vector3(5, 0, 5));
		// Each lazer clone lands on the enemy and triggers in the next frame. The first hit leaves
		// it alive with no score; the second removes it and adds 5.
		Put(lazer, enemy.transform.position);
		Engine.Frame();
		Assert.Contains(enemy, Engine.objects);
		Assert.Equal(0, Lazer_beh.score);
		Put(lazer, enemy.transform.position);
		Engine.Frame();
		Assert.DoesNotContain(enemy, Engine.objects);
		Assert.Equal(5, Lazer_beh.score);
	}

	[Fact]
	public void HudShowsScoreLivesAndTheGameOverButtons()
	{
		Load(1);
		Engine.Frame();
		Assert.Equal(new[] { "Box: Score: 0", "Box: Lives: 5" }, Engine.gui);
		// The extra buttons are drawn only while gameOver is set, as the first frame shows.
		// gameOver is set again before Menu for the same reason.
		Player_beh.gameOver = true;
		Player_beh.lives = 0;
		Engine.Frame();
		Assert.Equal(new[] { "Box: Score: 0", "Box: Lives: 0", "Box: Game Over!", "Button: Retry", "Button: Menu", "Button: Quit" }, Engine.gui);
		Engine.Click("Retry");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(5, Player_beh.lives);
		Player_beh.gameOver = true;
		Engine.Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Load(1);
		Input.axes["Horizontal"] = 1;
		// Release queues Escape, and the next frame's Input.NextFrame makes GetButtonUp true for
		// that one frame only.
		Input.Release("Escape");
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		// The first two entries are the HUD boxes, which are drawn before the pause menu.
		Assert.Equal(new[] { "Box: Paused", "Button: Main Menu", "Button: Restart", "Button: Quit" }, Engine.gui.Skip(2));
		// With timeScale 0, each frame's delta is 0, so the player does not move.
		Engine.Run(1);
		Assert.Equal(0, Player.transform.position.x);
		Input.Release("Escape");
		Engine.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.transform.position.x > 9);
		GameObject player = Player;
		Input.Release("Escape");
		// Pausing first makes the Restart button appear, so the click can match it.
		Engine.Frame();
		Engine.Click("Restart");
		Assert.NotSame(player, Player);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseButtonsDoNothingWhileTheGameRuns()
	{
		Load(1);
		GameObject player = Player;
		// While the game runs, none of these buttons are drawn, so the clicks match nothing and
		// are cleared at the end of each frame.
		Engine.Click("Main Menu");
		Engine.Click("Restart");
		Engine.Click("Quit");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(player, Player);
		Assert.False(Application.hasQuit);
	}

	[Fact]
	public void MusicSurvivesTheSceneLoadAndPlaysLooped()
	{
		Load(0);
		Engine.Frame();
		GameObject music = Named("Music").Single();
		Engine.Click("PLAY GAME!");
		Assert.Equal(1, Application.loadedLevel);
		// DontDestroyOnLoad marks the music as kept, so the load removes every other object but
		// not this one.
		Assert.Contains(music, Engine.objects);
		AudioSource source = music.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.True(source.loop);
		Assert.Equal("Music", source.clip.name);
		Application.LoadLevel(0);
		// The first frame performs the requested load, and the menu builds a second Music object.
		// After the next frame, only the kept one is expected to remain.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new[] { music }, Named("Music"));
	}
}
