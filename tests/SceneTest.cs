using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program anew, on a save folder of its own, with the example's scenes.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly string saves = Directory.CreateTempSubdirectory().FullName;
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		Scenes.Register();
		Application.persistentDataPath = saves;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(saves, true);
	}

	protected static GameControl Control { get { return GameControl.control; } }

	// The program started again on the same saves, at the main menu.
	protected static void NewStart()
	{
		Engine.Reset();
		Program.Open(0);
	}

	protected static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static void Move(string name, float x, float y)
	{
		GameObject.Find(name).transform.position = new Vector3(x, y, 0);
	}

	protected static void Touch(string button, string message, bool pressed)
	{
		GameObject.Find(button).SendMessage(message, pressed, SendMessageOptions.DontRequireReceiver);
	}

	protected static void Click(string button)
	{
		Touch(button, "OnClick", false);
		Engine.Run(0.1f);
	}
}
