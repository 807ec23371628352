/*
 * Draws the main menu on each OnGUI call: Play loads scene 1, Instructions loads scene 2, and Quit
 * exits.
 */
using UnityEngine;

public class Menu_beh : MonoBehaviour {
	
	// Normal GUI settings, should mostly be self-explanatory
	public virtual void  OnGUI ()  {
		GUI.Box (new Rect(Screen.width/2 -50, Screen.height/2 - 110, 100, 30), "Menu");
		if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 80, 100, 30), "PLAY GAME!")) {
			Application.LoadLevel(1);
			// Restores timeScale, since a paused game can return here with it still at 0.
			Time.timeScale = 1;
		}
		if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 50, 100, 30), "Instructions")) {
			Application.LoadLevel(2);
		}
		if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 20, 100, 30), "Quit")) {
			Application.Quit();
		}
	}
}
