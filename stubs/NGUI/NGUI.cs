// Stand-in for the NGUI UI kit: only the widgets, events, tweens and typewriter that the scripts
// call. Nothing is drawn: a label prints its text when the text changes, as this stand-in's screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	private string shown;

	public string text
	{
		get { return shown; }
		set
		{
			if (value != shown) Console.WriteLine(name + ": " + value);
			shown = value;
		}
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
}

// The host delivers a touch by sending OnPress and OnClick to the button's object.
public class UIEventListener : MonoBehaviour
{
	public Action<GameObject> onClick;
	public Action<GameObject, bool> onPress;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool pressed)
	{
		if (onPress != null) onPress(gameObject, pressed);
	}
}

public class UITweener : MonoBehaviour
{
	public void ResetToBeginning() { }

	public void PlayForward() { }
}

public class TweenPosition : UITweener { }

public class TweenRotation : UITweener { }

public class TweenAlpha : UITweener { }

public class EventDelegate
{
	private readonly Action callback;

	public EventDelegate(Action callback) { this.callback = callback; }

	public void Execute() { callback(); }
}

// Types the text of the UILabel beside it; once every character is typed, runs onFinished once.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float typed = -1;

	public void ResetToBeginning()
	{
		typed = 0;
	}

	void Update()
	{
		if (typed < 0) return;
		typed += charsPerSecond * Time.deltaTime;
		if (typed < GetComponent<UILabel>().text.Length) return;
		typed = -1;
		foreach (EventDelegate d in onFinished.ToArray())
			d.Execute();
	}
}
