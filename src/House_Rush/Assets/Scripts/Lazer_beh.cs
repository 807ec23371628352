/*
 * Destroys a laser when it touches Wall, and holds the static score that enemy kills raise.
 */
using UnityEngine;

public class Lazer_beh : MonoBehaviour {
	
	public static int score;
	
	public virtual void  OnTriggerEnter ( Collider collision  )  {
		switch (collision.gameObject.name){
		case "Wall":Destroy(this.gameObject);
			break;
		
		default:
			break;
		}
	}
}
