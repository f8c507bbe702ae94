/*
 * Removes this mushroom when an object tagged Player touches it; an end-level mushroom also hides
 * the player and reports a finished, successful level.
 */
using UnityEngine;

public class MushroomBehaviourLearn : MonoBehaviour {

	public bool isLevelEnd = false;
	public bool isPoisonous = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			// Destroy takes effect later in the frame, so EndLevel can still reach this object's
			// LearnTrigger.
			Destroy (gameObject);

			if (isLevelEnd)
			{
				EndLevel ();
				other.gameObject.SetActive (false);
			}
		}
	}

	void EndLevel()
	{
		GetComponent<LearnTrigger> ().TriggerEvent (Trig.END);
		GameControl.control.isCurrentLevelSuccess = true;
		GameControl.control.isCurrentGameOver = true;
	}
	
}
