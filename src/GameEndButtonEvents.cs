/*
 * Wires the three end-panel buttons. Next level and restart count a played game and load the scene
 * whose build index equals the level number, while menu loads scene 0.
 */
using UnityEngine;

public class GameEndButtonEvents : MonoBehaviour {

	public GameObject NextLevelButton;
	public GameObject RestartButton;
	public GameObject MenuButton;
	
	void Awake()
	{
		UIEventListener.Get(NextLevelButton).onClick += OnNextLevelButton;		
		UIEventListener.Get(RestartButton).onClick += OnRestartButton;		
		UIEventListener.Get(MenuButton).onClick += OnMenuButton;		
	}
	
	void OnNextLevelButton (GameObject o)
	{		
		
		
		// Incremented and saved before loading, so the next scene's end panel grades and records
		// this new level.
		GameControl.control.data.lastLevelPlayed ++;
		GameControl.control.Save();
		
		GameControl.control.stats.GamesPlayed++;
		GameControl.control.SaveStats();
		Application.LoadLevel(GameControl.control.data.lastLevelPlayed);
	}
	
	void OnRestartButton(GameObject o)
	{
		
		GameControl.control.stats.GamesPlayed++;
		GameControl.control.SaveStats();
		
		Application.LoadLevel(GameControl.control.data.lastLevelPlayed);
	}
	
	
	void OnMenuButton(GameObject o)
	{
		

	
		Application.LoadLevel(0);
		
	}
}
