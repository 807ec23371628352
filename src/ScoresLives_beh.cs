/*
 * Draws the score and lives boxes on each GUI pass, plus one centered banner chosen from the
 * static flags that Player_beh blinks. When none of those flags is set and the game is over, it
 * draws a game-over menu instead.
 */
using UnityEngine;
[System.Serializable]
public class ScoresLives_beh : MonoBehaviour
{
	public GUIStyle guiStyle;
	public static bool Invincible;
	public static bool GunSpeed;
	public static bool EnemySlow;
	public static bool Multibullets;
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(Screen.width / 2 - 35, 25, 100, 20), "Score: " + Lazer_beh.score);
		GUI.Box(new Rect(Screen.width / 2 - 35, 45, 100, 20), "Lives: " + Player_beh.lives);
		// The else-if chain shows at most one banner. Any blinking power-up banner takes priority
		// over the game-over menu.
		if (Invincible)
			GUI.Box(new Rect((Screen.width / 2 - 55), (Screen.height / 2 - 150), 300, 100), "INVINCIBLE!", guiStyle);
		else if (GunSpeed)
			GUI.Box(new Rect((Screen.width / 2 - 55), (Screen.height / 2 - 150), 300, 100), "FIRE RATE INCREASED!", guiStyle);
		else if (EnemySlow)
			GUI.Box(new Rect((Screen.width / 2 - 55), (Screen.height / 2 - 150), 300, 100), "ENEMIES SLOWED!", guiStyle);
		else if (Multibullets)
			GUI.Box(new Rect((Screen.width / 2 - 55), (Screen.height / 2 - 150), 300, 100), "MULTIBULLETS!", guiStyle);
		else if (Player_beh.gameOver)
		{
			GUI.Box(new Rect((Screen.width / 2 - 55), (Screen.height / 2 - 150), 300, 100), "Game Over!", guiStyle);
			// Retry loads scene index 1, Menu loads index 0 and Quit exits. When a player loads,
			// its Awake calls Init, which resets the static lives, score and time scale.
			if (GUI.Button(new Rect(Screen.width / 2 - 50, (Screen.height / 2 - 110), 100, 30), "Retry"))
				Application.LoadLevel(1);
			if (GUI.Button(new Rect(Screen.width / 2 - 50, (Screen.height / 2 - 80), 100, 30), "Menu"))
				Application.LoadLevel(0);
			if (GUI.Button(new Rect(Screen.width / 2 - 50, (Screen.height / 2 - 50), 100, 30), "Quit"))
				Application.Quit();
		}
	}

	public virtual void Main()
	{
	}
}
