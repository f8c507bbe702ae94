/*
 * Plays the learn-to-play scene frame by frame and checks its tutorial. Helpers wait on the
 * Instructions label's text and press, hold and release on-screen buttons by message. The tests
 * check that hints come in order, that input before a hint finishes typing or events out of turn
 * are ignored, and that the scene ends back at level 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LearnTests : SceneTest
{
	// Runs until the instructions begin with the text.
	static void Until(string start)
	{
		UILabel instructions = Get<UILabel>("Instructions");
		// Gives up after 2000 frames so that a hint which never appears fails the assertion below
		// instead of looping forever; the text may be null before the first hint.
		for (int frame = 0; frame < 2000 && (instructions.text == null || !instructions.text.StartsWith(start)); frame++)
			Engine.Run(Engine.Step);
		Assert.StartsWith(start, instructions.text);
	}

	// Runs until the hint beginning with the text has been typed.
	static void Hint(string start)
	{
		Until(start);
		// Six more seconds let the hint finish typing, because input given while it types is
		// ignored.
		Engine.Run(6);
	}

	static void Hold(string button, float seconds)
	{
		Touch(button, "OnPress", true);
		Engine.Run(seconds);
		// A button hidden while held can't be released.
		if (Shown(button)) Touch(button, "OnPress", false);
	}

	static float X(string name)
	{
		return GameObject.Find(name).transform.position.x;
	}

	[Fact]
	public void TutorialPlayedThroughReturnsToTheMainMenu()
	{
		Program.Open(Scenes.LearnToPlay);
		Hint("The aim is to collect");
		Assert.Equal(X("Mushroom"), X("Camera"));
		Hint("To make the ninja move to the right");
		Assert.Equal(X("Ninja"), X("Camera"));
		Assert.True(Shown("RightButtonArrow") && !Shown("LeftButton"));
		Hold("RightButton", 0.2f);
		Hint("To make her go to the left");
		Hold("LeftButton", 0.2f);
		Hint("Tap on it to jump");
		Hold("UpButton", 0.1f);
		Hint("Yowza");
		Hold("UpButton", 0.1f);
		Engine.Run(0.2f);
		Hold("UpButton", 0.1f);
		Hint("Now that we have learnt");
		Hold("RightButton", 5);
		Hint("Oh! What is this?");
		Assert.True(Shown("FireButton") && !Shown("RightButton") && !Shown("UpButton"));
		Hold("FireButton", 1);
		Assert.False(Shown("Snail"));
		Hint("Lovely!");
		Hold("RightButton", 12);
		Assert.Equal(0, Application.loadedLevel);
		// Counts the captured console lines prefixed "Instructions: "; the full run must log 16 of
		// them, ending with the closing hint.
		string[] hints = output.ToString().Split('\n').Where(line => line.StartsWith("Instructions: ")).ToArray();
		Assert.Equal(16, hints.Length);
		Assert.StartsWith("Instructions: That's all", hints.Last());
	}

	[Fact]
	public void InputBeforeItsHintIsTypedDoesNothing()
	{
		Program.Open(Scenes.LearnToPlay);
		Until("To make the ninja move to the right");
		Hold("RightButton", 1);
		// Held as soon as the hint begins, before it is typed, the right button leaves the ninja
		// at x 0.
		Assert.Equal(0, X("Ninja"));
		Engine.Run(4);
		Hold("RightButton", 1);
		Assert.True(X("Ninja") > 0);
	}

	[Fact]
	public void EventsOutOfTurnChangeNothing()
	{
		Program.Open(Scenes.LearnToPlay);
		Hint("To make the ninja move to the right");
		LearnTrigger trigger = Get<LearnTrigger>("Ninja");
		// Fires the enemy event while the movement hint is current, then moves the ninja; the
		// hint, the buttons and the scene must all stay as they were.
		trigger.TriggerEvent(Trig.FIRSTENEMYENCOUNTERED);
		Move("Ninja", 40, 0.5f);
		Engine.Run(1);
		Assert.StartsWith("To make the ninja move to the right", Get<UILabel>("Instructions").text);
		Assert.True(Shown("RightButton") && !Shown("FireButton"));
		Assert.Equal(Scenes.LearnToPlay, Application.loadedLevel);
	}

	[Fact]
	public void BackToMenuButtonLoadsTheMenu()
	{
		Program.Open(Scenes.LearnToPlay);
		Engine.Run(1);
		Click("BackToMainMenuButton");
		Assert.Equal(0, Application.loadedLevel);
	}
}
