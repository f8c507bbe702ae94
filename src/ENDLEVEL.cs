using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using UnityEngine;

/// <summary>
/// Final screen shown after the last level; its skip button returns to scene 0.
/// </summary>
public class ENDLEVEL : MonoBehaviour {
	
	
	public UIButton skip;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(skip.gameObject).onClick += OnSkipClick;


        try
        {
            // Analytics failures are swallowed so the screen still works without the tracker.
            AppTrackerAndroid.Event("LastLevelReached");
        }
        catch { }
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnSkipClick(GameObject o)
	{
		Application.LoadLevel(0);	
	}
}
