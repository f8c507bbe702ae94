using UnityEngine;

/// <summary>
/// Needs a LearnTrigger on the same object.
/// </summary>
public class EnemySeen : MonoBehaviour {

	LearnTrigger trigger;
	bool triggered=false;

	// Use this for initialization
	void Start () {
		trigger = this.GetComponent<LearnTrigger> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sent only once per instance, even if the player re-enters.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && !triggered) {
			trigger.TriggerEvent(Trig.FIRSTENEMYENCOUNTERED);
			triggered = true;
					}
	}
}
