/*
 * Drives the player's ship. It reads axis input for velocity, fires lasers toward the mouse on a
 * repeating timer, and reacts to trigger contacts with enemies, walls and pickups. Lives,
 * game-over state and the multibullet flag are static, so the HUD and the power-up spawner read
 * them directly. A hit goes through UpdateLives, which either ends the game or runs Die and then
 * ReSpawn; respawning grants invincibility through the same coroutine that the pickup uses. Firing
 * is started and stopped with InvokeRepeating, and the bullets flag lets Update restart it after a
 * respawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class Player_beh : MonoBehaviour
{
	/// <summary>
	/// This is static, so it survives a scene reload; Init puts it back to 5.
	/// </summary>
	public static int lives = 5;
	public float playerSpeed;
	public GameObject laserObj;
	public float bulletFrequency;
	public Camera theCamera;
	public float bulletSpeed;
	public static bool gameOver;
	private bool isAlive;
	private bool invinc;
	private GameObject Enemies;
	private bool bullets;
	public Texture2D invincibleTexture;
	public Texture2D norTexture;
	/// <summary>
	/// When set, each shot also spawns two extra lasers. Die clears it and PowerUp_beh reads it.
	/// </summary>
	public static bool multib;

	public virtual void Awake()
	{
		isAlive = true;
		StartBullets();
		Init();
	}

	public virtual void Init()
	{
		lives = 5;
		Lazer_beh.score = 0;
		gameOver = false;
		// GameOver pauses the game with timeScale 0, and static state carries into a reloaded
		// level, so this restores normal time on a retry.
		Time.timeScale = 1;
	}

	public virtual void Update()
	{
		if (isAlive)
		{
			UpdateMovement();
			// Die stops firing and clears this flag. Once ReSpawn sets isAlive again, this line
			// restarts the repeating fire.
			if (!bullets)
				StartBullets();
		}
	}

	public virtual void StartBullets()
	{
		InvokeRepeating("UpdateBullets", 0, bulletFrequency);
		bullets = true;
	}

	public virtual void StopBullets()
	{
		CancelInvoke("UpdateBullets");
		bullets = false;
	}

	public virtual void UpdateMovement()
	{
		rigidbody.velocity = new Vector3(Input.GetAxis("Horizontal") * playerSpeed, 0, Input.GetAxis("Vertical") * playerSpeed);
	}

	public virtual void UpdateBullets()
	{
		// This runs every bulletFrequency seconds, but it only fires while the left mouse button
		// or Shoot is held.
		if (Input.GetMouseButton(0) || Input.GetButton("Shoot"))
		{
			GameObject bullet = Instantiate(laserObj) as GameObject;
			bullet.transform.position = this.transform.position;
			Physics.IgnoreCollision(bullet.collider, this.collider);
			// The camera's height is used as the projection depth, which puts the mouse point on
			// the play plane; dir is the unit vector from the ship to that point.
			Vector3 mouse = theCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, theCamera.transform.position.y));
			Vector3 dir = mouse - this.transform.position;
			dir.Normalize();
			bullet.rigidbody.velocity = dir * bulletSpeed;
			// Vector3.Angle is unsigned, so the sign of dir.z picks the reference axis used to
			// turn the laser about y. If dir.z is exactly 0, angle keeps its previous value.
			float angle = 0;
			if (dir.z < 0)
				angle = Vector3.Angle(dir, new Vector3(1, 0, 0));
			else if (dir.z > 0)
				angle = Vector3.Angle(dir, new Vector3(-1, 0, 0));
			bullet.transform.Rotate(new Vector3(0, angle, 0));
			if (multib)
			{
				bullet = Instantiate(laserObj) as GameObject;
				bullet.transform.position = this.transform.position;
				Physics.IgnoreCollision(bullet.collider, this.collider);
				// The extra lasers aim at the mouse offset by 15 pixels diagonally in each
				// direction, which fans out the three shots.
				mouse = theCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 15, Input.mousePosition.y + 15, theCamera.transform.position.y));
				dir = mouse - this.transform.position;
				dir.Normalize();
				bullet.rigidbody.velocity = dir * bulletSpeed;
				if (dir.z < 0)
					angle = Vector3.Angle(dir, new Vector3(1, 0, 0));
				else if (dir.z > 0)
					angle = Vector3.Angle(dir, new Vector3(-1, 0, 0));
				bullet.transform.Rotate(new Vector3(0, angle, 0));
			}
			if (multib)
			{
				bullet = Instantiate(laserObj) as GameObject;
				bullet.transform.position = this.transform.position;
				Physics.IgnoreCollision(bullet.collider, this.collider);
				mouse = theCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x - 15, Input.mousePosition.y - 15, theCamera.transform.position.y));
				dir = mouse - this.transform.position;
				dir.Normalize();
				bullet.rigidbody.velocity = dir * bulletSpeed;
				if (dir.z < 0)
					angle = Vector3.Angle(dir, new Vector3(1, 0, 0));
				else if (dir.z > 0)
					angle = Vector3.Angle(dir, new Vector3(-1, 0, 0));
				bullet.transform.Rotate(new Vector3(0, angle, 0));
			}
		}
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		string collisionName = collision.gameObject.name;
		// Instantiated objects carry Unity's "(Clone)" suffix, so only spawned enemies and pickups
		// match here; the wall is matched by its plain scene name.
		if (collisionName == "Enemy(Clone)")
		{
			if (invinc)
			{
				Destroy(collision.gameObject);
				Lazer_beh.score++;
			}
			else
				UpdateLives();
		}
		else if (collisionName == "Wall")
			WallCollide();
		else if (collisionName == "FastGunSpeed(Clone)")
		{
			Destroy(collision.gameObject);
			GunPowerUp();
		}
		else if (collisionName == "SlowEnemies(Clone)")
		{
			Destroy(collision.gameObject);
			SlowEnemies();
		}
		else if (collisionName == "Invincibility(Clone)")
		{
			Destroy(collision.gameObject);
			Invincible();
		}
		else if (collisionName == "Multibullets(Clone)")
		{
			Destroy(collision.gameObject);
			Multibullets();
		}
	}

	/// <summary>
	/// Blinks one HUD banner flag in three rounds of 0.2 s on and 0.1 s off, 0.9 s in total.
	/// Selector 1 is invincible, 2 fire rate, 3 slow enemies and 4 multibullets; any other value
	/// does nothing.
	/// </summary>
	public virtual IEnumerator InText(int Selector)
	{
		int i;
		switch (Selector)
		{
			case 1:
				for (i = 0; i < 3; i++)
				{
					ScoresLives_beh.Invincible = true;
					yield return new WaitForSeconds(0.2f);
					ScoresLives_beh.Invincible = false;
					yield return new WaitForSeconds(0.1f);
				}
				break;
			case 2:
				for (i = 0; i < 3; i++)
				{
					ScoresLives_beh.GunSpeed = true;
					yield return new WaitForSeconds(0.2f);
					ScoresLives_beh.GunSpeed = false;
					yield return new WaitForSeconds(0.1f);
				}
				break;
			case 3:
				for (i = 0; i < 3; i++)
				{
					ScoresLives_beh.EnemySlow = true;
					yield return new WaitForSeconds(0.2f);
					ScoresLives_beh.EnemySlow = false;
					yield return new WaitForSeconds(0.1f);
				}
				break;
			case 4:
				for (i = 0; i < 3; i++)
				{
					ScoresLives_beh.Multibullets = true;
					yield return new WaitForSeconds(0.2f);
					ScoresLives_beh.Multibullets = false;
					yield return new WaitForSeconds(0.1f);
				}
				break;
		}
	}

	public virtual void Multibullets()
	{
		if (isAlive)
		{
			multib = true;
			StartCoroutine(InText(4));
		}
	}

	public virtual void Invincible()
	{
		StartCoroutine(Invincible(8));
	}

	/// <summary>
	/// While invinc is true, enemy contact destroys the enemy and adds score instead of costing a
	/// life. Pickups give 8 seconds and a respawn gives 2.
	/// </summary>
	public virtual IEnumerator Invincible(float time)
	{
		if (isAlive)
		{
			invinc = true;
			StartInvincibility();
			StartCoroutine(InText(1));
			yield return new WaitForSeconds(time);
			invinc = false;
			StopInvincibility();
		}
	}

	public virtual void StartInvincibility()
	{
		renderer.material.mainTexture = invincibleTexture;
	}

	public virtual void StopInvincibility()
	{
		renderer.material.mainTexture = norTexture;
	}

	public virtual void SlowEnemies()
	{
		if (isAlive)
		{
			StartCoroutine(InText(3));
			// Example: from 10, pickups take both speeds to 7 and then 4. The clamp to 4 only
			// applies once both speeds are at or below 4.
			Enemy_beh.enemySpeed -= 3;
			Enemy2_beh.enemySpeed -= 3;
			if ((Enemy_beh.enemySpeed <= 4) && (Enemy2_beh.enemySpeed <= 4))
			{
				Enemy_beh.enemySpeed = 4;
				Enemy2_beh.enemySpeed = 4;
			}
		}
	}

	public virtual void GunPowerUp()
	{
		if (isAlive)
		{
			StartCoroutine(InText(2));
			StopBullets();
			// Example from the 0.3 value that Die sets: 0.23, 0.16, 0.09, then 0.02, which is
			// clamped to 0.05. Restarting the invoke applies the new rate.
			bulletFrequency -= 0.07f;
			if (bulletFrequency <= 0.05f)
				bulletFrequency = 0.05f;
			StartBullets();
		}
	}

	public virtual void WallCollide()
	{
		Vector3 pos = rigidbody.position;
		// Wraps the ship to the opposite edge when it touches a wall at ±19 on x or z, and resets
		// its height to 0.
		if (pos.x >= 19)
		{
			this.transform.position = new Vector3(-19, 0, pos.z);
		}
		else if (pos.x <= -19)
		{
			this.transform.position = new Vector3(19, 0, pos.z);
		}
		else if (pos.z >= 19)
		{
			this.transform.position = new Vector3(pos.x, 0, -19);
		}
		else if (pos.z <= -19)
		{
			this.transform.position = new Vector3(pos.x, 0, 19);
		}
	}

	public virtual void UpdateLives()
	{
		if (isAlive)
		{
			if (!invinc)
			{
				// A hit at 1 life ends the game rather than dropping to 0. From 5 lives, four hits
				// leave 1 and the fifth calls GameOver.
				if (lives < 2)
				{
					GameOver();
				}
				else
				{
					lives--;
					StartCoroutine(Die());
				}
			}
		}
	}

	public virtual IEnumerator Die()
	{
		Vector3 spawnPos = (Random.insideUnitCircle * 10);
		// While isAlive is false, Update skips movement and firing, and hits and pickups are
		// ignored.
		isAlive = false;
		StopBullets();
		// Death resets the power-ups: fire rate goes back to 0.3, both enemy speeds to 10, and
		// multibullets off.
		bulletFrequency = 0.3f;
		Enemy_beh.enemySpeed = 10;
		Enemy2_beh.enemySpeed = 10;
		multib = false;
		// The ship is raised to height 10 and hidden for 2 seconds; ReSpawn then lowers it to
		// height 0.
		this.transform.position = new Vector3(spawnPos.x, 10, spawnPos.z);
		renderer.enabled = false;
		yield return new WaitForSeconds(2);
		ReSpawn(spawnPos);
	}

	public virtual void ReSpawn(Vector3 spawnPos)
	{
		renderer.enabled = true;
		isAlive = true;
		this.transform.position = new Vector3(spawnPos.x, 0, spawnPos.z);
		StartCoroutine(Invincible(2));
	}

	public virtual void GameOver()
	{
		lives = 0;
		gameOver = true;
		// A timeScale of 0 freezes physics and WaitForSeconds timers until Init sets it back to 1.
		Time.timeScale = 0;
		renderer.enabled = false;
	}

	public virtual void Main()
	{
	}
}
