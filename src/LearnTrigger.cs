/*
 * Broadcasts tutorial events to each registered LearningTriggerListener. The listener list is
 * static, so every LearnTrigger component shares it, and any instance's TriggerEvent reaches all
 * listeners in registration order.
 */
using UnityEngine;
using System.Collections.Generic;

public class LearnTrigger : MonoBehaviour {

	/// <summary>
	/// Adding the same listener twice makes it receive each event twice; one Remove drops only one
	/// entry.
	/// </summary>
	private static List<LearningTriggerListener> listeners = new List<LearningTriggerListener>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TriggerEvent(string details){
		Trigger (details);
	}
	public void TriggerEvent(int number){
		Trigger (number);
	}
	public void TriggerEvent(Trig trig){
		Trigger (trig);
	}

	public static void addTriggerListener(LearningTriggerListener t){
		listeners.Add (t);
	}
	public static void removeTriggerListener(LearningTriggerListener t){
		listeners.Remove (t);
	}

	private void Trigger(string text){
		foreach (LearningTriggerListener t in listeners) {
			t.OnLearnTrigger(text);
				}
	}
	private void Trigger(int number){
		foreach (LearningTriggerListener t in listeners) {
			t.OnLearnTrigger(number);
				}
	}
	private void Trigger(Trig trig){
		foreach (LearningTriggerListener t in listeners) {
			t.OnLearnTrigger(trig);
				}
	}
}
