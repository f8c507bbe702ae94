/*
 * Lets a platform's 2D rigidbody simulate only while the player touches it: a player collision
 * wakes a sleeping body, and the player leaving puts an awake body back to sleep.
 */
using UnityEngine;

public class FallingLand : MonoBehaviour
    {
	void OnCollisionEnter2D (Collision2D other) 
	{
		if(other.gameObject.tag=="Player"){
					
			if(gameObject.GetComponent<Rigidbody2D>().IsAwake()==false)
			{
				gameObject.GetComponent<Rigidbody2D>().WakeUp();	
			}	
		}
	}
	
	void OnCollisionExit2D (Collision2D other) 
	{
		if(other.gameObject.tag=="Player"){
					
			if(gameObject.GetComponent<Rigidbody2D>().IsAwake())
			{
				gameObject.GetComponent<Rigidbody2D>().Sleep();
			}	
		}	
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
