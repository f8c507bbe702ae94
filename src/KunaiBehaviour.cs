/*
 * Hides itself on touching the player; anything else except golem borders and tallcollider objects
 * gets TakeDamage 25 first.
 */
using UnityEngine;

public class KunaiBehaviour : MonoBehaviour
    {
	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.gameObject.tag =="Player")
		{	
			gameObject.SetActive(false);
		}else if(other.gameObject.tag!="golemborder" && other.name!="tallcollider"){
			other.gameObject.SendMessage("TakeDamage",25,SendMessageOptions.DontRequireReceiver);
			gameObject.SetActive(false);
		}
			
	}
}
