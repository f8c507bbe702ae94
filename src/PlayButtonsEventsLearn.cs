/*
 * Turns NGUI button press and release events into held flags, and each frame calls the matching
 * action on the learning character for every flag that is set, so holding a button repeats its
 * action every frame. Three seconds after start it fires the STARTED event on the LearnTrigger on
 * the same object.
 */
using UnityEngine;

public class PlayButtonsEventsLearn : MonoBehaviour {
	
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject UpButton;
	public GameObject FireButton;
	
	private bool isLeftPressed;
	private bool isRightPressed;
	private bool isUpPressed;
	private bool isFirePressed;
	
	public CharacterControlLearn playercontol;
	
	private LearnTrigger trigger;
	
	private void Awake()
	{
		UIEventListener.Get(LeftButton).onPress += OnLeftButtonPress;
		UIEventListener.Get(RightButton).onPress += OnRightButtonPress;
		UIEventListener.Get(UpButton).onPress+= OnUpButtonPressed;
		UIEventListener.Get(FireButton).onPress+= OnFireButtonPressed;
	}
	
	private void Start()
	{
		trigger = GetComponent<LearnTrigger>();
		// Invoke finds the method by its name string, so renaming StartTeaching breaks this call
		// without a compile error.
		Invoke("StartTeaching",3f);
	}
	
	private void Update()
	{
		if(isLeftPressed)
		{
			playercontol.Left();
		}
		if(isRightPressed&&RightButton.activeSelf)
		{
			playercontol.Right();
		}
		if(isUpPressed)
		{
			playercontol.Jump();
		}
		if(isFirePressed)
		{
			playercontol.Fire();
		}
		
		// Clearing the flag while the button is inactive stops a press held before it was hidden
		// from moving the player again once it reappears.
		if(!RightButton.activeSelf)
		{
			isRightPressed = false;
		}
	}
	
	/// <summary>
	/// onPress passes true on press and false on release, so each flag stays true only while its
	/// button is held.
	/// </summary>
	private void OnLeftButtonPress(GameObject o,bool val)
	{
		isLeftPressed = val;
	}
	
	private void OnRightButtonPress(GameObject o, bool state)
	{
		isRightPressed = state;
	}
	
	private void OnUpButtonPressed(GameObject o, bool state)
	{
		isUpPressed = state;
	}
	
	private void OnFireButtonPressed(GameObject o, bool state)
	{
		isFirePressed = state;
	}
	
	private void StartTeaching()
	{
		trigger.TriggerEvent(Trig.STARTED);
	}
}
