/*
 * Drives one enemy on the XZ plane: each frame Update steers its rigidbody away from or toward the
 * object named Player, OnTriggerEnter wraps it across the arena at walls and counts laser hits,
 * and a kill adds 5 to the shared Lazer_beh.score. enemySpeed is static, so ChangeSpeed on any
 * instance changes the speed of every Enemy2_beh.
 */
using UnityEngine;

public class Enemy2_beh : MonoBehaviour {
    private int maxDamage = 1;
	/// <summary>
	/// Starts at 0. With maxDamage 1, the first laser hit raises it to 1, and only the second hit
	/// destroys the enemy.
	/// </summary>
	private int currentDamage;

	public static float enemySpeed = 10;
	public virtual void  ChangeSpeed ( float inSpeed  )  {
		enemySpeed = inSpeed;
	}
	
	private GameObject playerReference;
	private Vector3 movementVector; 

	public virtual void  Awake ()  {
		playerReference = GameObject.Find ("Player");
	}
	
	public virtual void  Update ()  {
		if (GameObject.Find("Player") != null) {
			UpdateMovement();
		}
	}
	
	// Enemy collision detection
	public virtual void OnTriggerEnter (Collider collision)  {
		switch (collision.gameObject.name){
			case "Wall":WallCollide();
				break;
			
			case "Lazer(Clone)":
				if (currentDamage == maxDamage) {
					Destroy(this.gameObject);
					Lazer_beh.score += 5;
				} else {
					currentDamage += 1;
				}
				break;
			
			default:
				break;
			}
	}
	
	// Collision behaviour with walls (wrap objects to sides opposite)
	public virtual void  WallCollide ()  {
		// Checks x before z and moves along one axis per call, so a corner hit wraps only x. y is
		// forced to 0.
		var pos = rigidbody.position;
		if (pos.x >= 19) {
			transform.position = new Vector3(-19, 0, pos.z);}
		else if (pos.x <= -19) {
			transform.position = new Vector3(19, 0, pos.z);}
		else if (pos.z >= 19) {
			transform.position = new Vector3(pos.x, 0, -19);}
		else if (pos.z <= -19) {
			transform.position = new Vector3(pos.x, 0, 19);}
	}
	
	// This controls the enemies movement - avoids the player while the player is near the centre, otherwise chases it
	public virtual void  UpdateMovement ()  {
		float pposx = playerReference.transform.position.x; //declare/calculate difference between player and enemy pos
		float pposz = playerReference.transform.position.z;
		
		float eposx = transform.position.x;
		float eposz = transform.position.z;
		
		float tboundary = 19;
		float xdistance;
		float zdistance;
		
		float xchange = 0;
		float zchange = 0;
		
		// Built from the previous frame's movementVector, before that vector is recomputed below.
		// On the first frame the vector is zero, so currentMove is zero.
		Vector3 currentMove = enemySpeed * movementVector;
		
		if(pposx < 7 && pposx > -7 && pposz < 7 && pposz > -7){
			
			if (pposx < eposx)
		 		xdistance = eposx - pposx;
		 	else
				xdistance = pposx - eposx;
		 
		 	// Example: player at (2,0,3) and enemy at (10,0,-5) give an xdistance of 8, which is
		 	// within 19. xchange becomes -1, which reverses the chase direction so the enemy backs
		 	// away on x.
		 	if (xdistance<=tboundary)
 				xchange = -1;
 				else if (xdistance>=tboundary)
 				xchange = 1;
		 
		 	if (pposz < eposz)
		 		zdistance = eposz - pposz;
		 	else
		 		zdistance = pposz - eposz;
		 		
	 		if (zdistance<=tboundary)
	 				zchange = -1;
 				else if (zdistance>=tboundary)
 				zchange = 1;
			
			movementVector = (playerReference.transform.position - transform.position);
			movementVector.Normalize();

			currentMove.x = currentMove.x * xchange;
			currentMove.y = 0;
			currentMove.z = currentMove.z * zchange;
			// Moves the velocity 3% of the way to the target each frame. Going from 0 toward 10,
			// it becomes 0.3 after one frame and 0.591 after the next.
			rigidbody.velocity = rigidbody.velocity + .03f * (currentMove - rigidbody.velocity);
		}
		else
		{
		movementVector = (playerReference.transform.position - transform.position);
		movementVector.Normalize(); // One line script that functions as a floating joystick (moves toward player from enemy position)
		rigidbody.velocity = rigidbody.velocity + .03f * (movementVector * enemySpeed - rigidbody.velocity);
		}
		
	}
	
}
