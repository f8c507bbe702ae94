/*
 * Drives the learn-to-play tutorial as a numbered step machine. It registers with LearnTrigger
 * while enabled, and each Trig it receives advances step only when step holds the value that
 * trigger expects. After each message is typed, OnTypeWriterFinished looks at the already
 * incremented step. It either schedules NextType, which feeds a GENERAL trigger back in, or
 * unlocks one CharacterControlLearn input and waits for the matching button trigger. getStageText
 * supplies the message for the step being left, so once a handler returns, step is one past the
 * index of the text on screen.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour, LearningTriggerListener
{
	/// <summary>
	/// Index of the next message; STARTED sets it to 0 and it climbs to 17, where only END does
	/// anything.
	/// </summary>
	private int step=0;
	public UILabel instructions;
	public GameObject LeftButton, RightButton, UpButton, FireButton, PauseButton;
	public UISlider LifeBar;
	public GameObject BackToMainMenuButon;

	public GameObject LeftButtonArrow, RightButtonArrow, UpButtonArrow,
						FireButtonArrow, PauseButtonArrow, LifeBarArrow, MushroomArrow, PathBlocker;
	public GameObject CharacterPointArrow;

	public Transform ninja;
	public Transform endlevelobject;
	public PlayerFollow CameraCharacter;
	public TypewriterEffect typewriter;

	/// <summary>
	/// Seconds between a message finishing and the next GENERAL step; step 12 waits twice this, 6
	/// seconds.
	/// </summary>
	private float invokeDelay=3;

	/// <summary>
	/// Runs before Start, so the listener is registered and all buttons, arrows and the life bar
	/// are hidden before any trigger arrives.
	/// </summary>
	void OnEnable(){

		setTriggerListener (this);

		//Deactivate buttons
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
		UpButton.SetActive (false);
		FireButton.SetActive (false);
		PauseButton.SetActive (false);
		LifeBar.gameObject.SetActive (false);
		UIEventListener.Get (BackToMainMenuButon).onClick += OnMainMenuClick;

		//Deactivate arrows
		LeftButtonArrow.SetActive(false);
		RightButtonArrow.SetActive(false);
		UpButtonArrow.SetActive(false);
		FireButtonArrow.SetActive(false);
		PauseButtonArrow.SetActive(false);
		LifeBarArrow.SetActive(false);
		CharacterPointArrow.SetActive (false);
		MushroomArrow.SetActive (false);

		typewriter.onFinished.Add (new EventDelegate (OnTypeWriterFinished));
	}

	/// <summary>
	/// Locks every player input; each one is unlocked only after the message asking for it has
	/// finished typing.
	/// </summary>
	void Start()
	{
		CharacterControlLearn.Canacceptdoublejump = false;
		CharacterControlLearn.Canacceptjump = false;
		CharacterControlLearn.Canacceptleft = false;
		CharacterControlLearn.Canacceptright = false;
		CharacterControlLearn.Canacceptfire = false;

		try{
			AppTrackerAndroid.Event ("Lean Tutorial Started");
		}
		catch{}
	}

	void Update()
	{

	}

	void OnTypeWriterFinished()
	{
		// Text-only steps continue on their own. Example: STARTED shows message 0 and sets step to
		// 1, so when that text finishes this schedules NextType, which shows message 1.
		if ((step > 0 && step < 4) || step == 6 || step == 8 || step == 9 || step == 13 || step == 16) {
			Invoke ("NextType", invokeDelay);
		}

		if(step == 11){
			CharacterControlLearn.AllowDoubleJump();
		}
		// Leaves the life bar message up twice as long before moving on.
		if(step == 12){
			Invoke ("NextType", 2*invokeDelay);
		}


		// Steps 5, 7, 10, 11 and 15 wait for the player instead: the input is unlocked here and
		// the matching button trigger advances step.
		if(step == 5){
			CharacterControlLearn.Canacceptright = true;
		}
		if(step == 7){
			CharacterControlLearn.Canacceptleft = true;
		}
		if(step == 10){
			CharacterControlLearn.Canacceptjump = true;
		}
		if(step == 11){
			CharacterControlLearn.Canacceptdoublejump = true;
		}
		if(step == 15){
			CharacterControlLearn.Canacceptfire = true;
		}

	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks every scheduled call.
	/// </summary>
	void NextType()
	{
		OnLearnTrigger (Trig.GENERAL);
	}

	/// <summary>
	/// Unregisters so LearnTrigger stops calling a disabled tutorial.
	/// </summary>
	void OnDisable()
	{
		RemoveTriggerListener (this);
	}

	protected void setTriggerListener(LearningTriggerListener t){
		LearnTrigger.addTriggerListener (t);
	}
	protected void RemoveTriggerListener(LearningTriggerListener t){
		LearnTrigger.removeTriggerListener (t);
	}
	
	public void OnLearnTrigger (int number)
	{
		Debug.Log (number);
	}
	
	public void OnLearnTrigger(string details)
	{
		Debug.Log (details);
	}

	/// <summary>
	/// Triggers that arrive early or repeat find step at a different value and do nothing.
	/// </summary>
	public void OnLearnTrigger(Trig trigger)
	{
		switch (trigger) {
		case Trig.STARTED:
			step=0;
			instructions.text = getStageText (step);
			typewriter.ResetToBeginning ();
			step++;
			break;

		case Trig.GENERAL:
			if(step==1){
				CharacterPointArrow.SetActive(true);
				instructions.text = getStageText (step);
				typewriter.ResetToBeginning ();
				step++;
			} else if(step==2){
				CharacterPointArrow.SetActive(false);
				MushroomArrow.SetActive (true);
				CameraCharacter.target=endlevelobject;
				instructions.text = getStageText (step);
				typewriter.ResetToBeginning ();
				step++;
			} else if(step==3){
				// Step 3 shows no message, so no typewriter finish follows; NextType is scheduled
				// directly, which is why message 3 is never displayed.
				MushroomArrow.SetActive (false);
				CameraCharacter.target=ninja;
				step++;
				Invoke("NextType", invokeDelay);
			} else if(step==4){
				instructions.text = getStageText (step);
				step++;
				RightButton.SetActive(true);
				RightButtonArrow.SetActive(true);
				typewriter.ResetToBeginning ();
			} else if(step==6){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				LeftButton.SetActive(true);
				LeftButtonArrow.SetActive(true);
			} else if(step==8){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				UpButton.SetActive(true);
				UpButtonArrow.SetActive(true);
			} else if(step==9){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
			} else if(step==12){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
			} else if(step==13){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				RightButtonArrow.SetActive(true);
				LifeBarArrow.SetActive(false);
				// Removing the blocker opens the way on; step 14 then waits for
				// FIRSTENEMYENCOUNTERED.
				PathBlocker.SetActive(false);
			} else if(step==16){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
			}
			break;


		case Trig.RIGHTBUTTONUSED:
			if(step==5){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				RightButtonArrow.SetActive(false);
			}
			break;

		case Trig.LEFTBUTTONUSED:
			if(step==7){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				LeftButtonArrow.SetActive(false);
			}
			break;

		case Trig.JUMPBUTTONUSED:
			if(step==10){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
			}
			break;

		case Trig.DOUBLEJUMPUSED:
			if(step==11){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				UpButtonArrow.SetActive(false);
				LifeBarArrow.SetActive(true);
				LifeBar.gameObject.SetActive(true);
			}
			break;

		case Trig.FIRSTENEMYENCOUNTERED:
			if(step==14){
				// Movement controls are hidden so only the fire button is available until
				// ENEMYDIED.
				RightButton.SetActive(false);
				LeftButton.SetActive(false);
				RightButtonArrow.SetActive(false);
				LeftButtonArrow.SetActive(false);
				UpButton.SetActive(false);
				UpButtonArrow.SetActive(false);
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				FireButtonArrow.SetActive(true);
				FireButton.SetActive(true);
			}
			break;

		case Trig.ENEMYDIED:
			if(step==15){
				instructions.text = getStageText (step);
				step++;
				typewriter.ResetToBeginning ();
				RightButton.SetActive(true);
				RightButtonArrow.SetActive(true);
				UpButton.SetActive(true);
				UpButtonArrow.SetActive(true);
				FireButtonArrow.SetActive(false);
			}
			break;
		case Trig.END:
			// Step 17 is reached only after the final message, so an END raised earlier does not
			// leave the scene.
			if(step==17){
				Application.LoadLevel(0);
			}
			break;
		}
	}

	void OnMainMenuClick(GameObject g){
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Builds the 17 message array on each call and returns the entry for stage.
	/// </summary>
	string getStageText(int stage){
		string[] tutorial = {
			"Welcome to \"Learn to Play\" Let's learn some basic player control",
			"See this adorable ninja? \n\n That's your player character",
			"The aim is to collect this orange mushroom at the end of the level",
			"This won't be shown",
			"To make the ninja move to the right, press and hold this button\n\n Try it, don't be shy",
			"Well done. You can use that button any time you want to move to the right",
			"To make her go to the left use this button.\n Try it and see",
			"Excellent. Let's spice it up a bit",
			"See this button? \n This is the \"JUMP\" button.",
			"Tap on it to jump. Go on, try it.",
			"Yowza, aren't you just unstoppable!\nYou can even tap twice to perform a double jump.\n Try it for yourself",
			"Awesome double jump!!!",
			"Check out this grren bar. It shows you how much life you have left. Mind it well.",
			"Now that we have learnt the basics, let us go and collect the mushroom.",
			"Oh! What is this? This must be one of our slimy enemies. To attack, tap on this button",
			"Lovely! Let's jump over the box and proceed to collect the mushroom",
			"That's all there is to it. You may return to the main menu and start playing Ninja's Honor."
		};

		// stage + 1 <= 17 means stages 0 to 16 get a message; 17 or more gets an empty string.
		if (stage + 1 <= tutorial.GetLength (0))
			return tutorial [stage];
		else
			return string.Empty;
	}

}
