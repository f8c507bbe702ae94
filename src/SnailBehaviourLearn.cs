using UnityEngine;

/// <summary>
/// The tutorial's enemy. Needs a LearnTrigger on the same object; kunai hits arrive by
/// SendMessage.
/// </summary>
public class SnailBehaviourLearn : MonoBehaviour {

	public int Health = 50;

	public void TakeDamage(int damage)
	{
		Health -= damage;
		// Hidden at once, so no later kunai can kill it again.
		if(Health <= 0)
		{
			gameObject.SetActive(false);
			GetComponent<LearnTrigger>().TriggerEvent(Trig.ENEMYDIED);
		}
	}
}
