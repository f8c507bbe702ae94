using UnityEngine;
using System.Collections.Generic;

public class LearnTrigger : MonoBehaviour {

	/// <summary>
	/// This list is static, so it is shared by all instances and survives scene loads. Listeners
	/// must remove themselves when disabled.
	/// </summary>
	private static List<LearningTriggerListener> trigs = new List<LearningTriggerListener>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TriggerEvent(string details){
		Triger (details);
	}
	public void TriggerEvent(int number){
		Triger (number);
	}
	public void TriggerEvent(Trig trig){
		Triger (trig);
	}

	public static void addTriggerListener(LearningTriggerListener t){
		trigs.Add (t);
	}
	public static void removeTriggerListener(LearningTriggerListener t){
		trigs.Remove (t);
	}

	/// <summary>
	/// A listener must not add or remove listeners inside its callback, since the foreach would
	/// then throw.
	/// </summary>
	private void Triger(string text){
		foreach (LearningTriggerListener t in trigs) {
			t.OnLearnTrigger(text);
				}
	}
	private void Triger(int number){
		foreach (LearningTriggerListener t in trigs) {
			t.OnLearnTrigger(number);
				}
	}
	private void Triger(Trig trig){
		foreach (LearningTriggerListener t in trigs) {
			t.OnLearnTrigger(trig);
				}
	}
}
