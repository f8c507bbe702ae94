/*
 * Shows the end-of-level panel and records the result once the shared controller flags the game as
 * over. Update polls that flag every frame. GameOver fills in the panel, and on success it grades
 * the score into stars, animates them, unlocks the next level and keeps the best score and star
 * count per level, saving after each change. Both outcomes bump a win or loss statistic and send a
 * tracker event. They then clear the flag and the score, which stops the polling from running
 * GameOver again.
 */
using UnityEngine;

public class GameEndBehaviour : MonoBehaviour {
	
	
	public GameObject GameEndPanel;
	public GameObject NextLevelButton;
	
	public UILabel Comment;
	public UILabel Score;
	public UILabel	LevelStatus;
	public GameObject failsprite;
	public GameObject successSprite;
	
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject PlayerControls;
	
	public GameObject highscoretext;
	
	
	
	private TweenPosition p1;
	private TweenPosition p2;
	private TweenPosition p3;
	
	
	private TweenRotation r1;
	private TweenRotation r2;
	private TweenRotation r3;
	
	
	
	// Use this for initialization
	void Start () {
	
		
		// Cleared on scene start so a flag left over from the previous level does not immediately
		// reopen the panel.
		GameControl.control.isCurrentGameOver = false;
		
		p1 = star1.GetComponent<TweenPosition>();
		r1 = star1.GetComponent<TweenRotation>();
		p2 = star2.GetComponent<TweenPosition>();
		r2 = star2.GetComponent<TweenRotation>();
		p3 = star3.GetComponent<TweenPosition>();
		r3 = star3.GetComponent<TweenRotation>();
		
		if(highscoretext!=null)
		{
			highscoretext.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(GameControl.control.isCurrentGameOver)
		{
			
			GameEndPanel.SetActive(true);
			
			PlayerControls.SetActive(false);
			
			
			GameOver();
		}
		
	}
	
	void GameOver()
	{
		
		
		if(GameControl.control.isCurrentLevelSuccess)
		{
			
			Comment.text = ArsenalOfComments(true);
						
			failsprite.SetActive(false);
			successSprite.SetActive(true);
			
			NextLevelButton.SetActive(true);
			
			LevelStatus.text = "LEVEL PASSED";
			
			Score.text = GameControl.control.currentscore.ToString();
			
			// Must run before the score is reset at the end of GameOver, since GetStars reads
			// currentscore.
			int s = GameControl.control.GetStars(GameControl.control.data.lastLevelPlayed);
			
			if(s > 3) s = 3;
			if(s < 0) s = 0;
			
			star1.SetActive(false);
			star2.SetActive(false);
			star3.SetActive(false);
			
			
			// Stars switch on cumulatively: a result of 2 shows star1 and star2 and leaves star3
			// hidden.
			if(s>=1)
			{
				star1.SetActive(true);
			}
			if(s>=2)
			{
				star2.SetActive(true);
			}
			if(s==3)
			{
				star3.SetActive(true);
			}
			
			
			
			// All three tweens restart from the beginning, so the stars animate again each time
			// the panel opens.
			r1.ResetToBeginning();
			p1.ResetToBeginning();
			r1.PlayForward();
			p1.PlayForward();
			
			r2.ResetToBeginning();
			p2.ResetToBeginning();
			r2.PlayForward();
			p2.PlayForward();
			
			r3.ResetToBeginning();
			p3.ResetToBeginning();
			r3.PlayForward();
			p3.PlayForward();
			
			if(GameControl.control.data.isSoundMute==false)
			{
				
				// Each earned star plays its sound 0.4 seconds after the previous one, at 0.4, 0.8
				// and 1.2 seconds.
				if(s>=1)
				{
					star1.GetComponent<AudioSource>().PlayDelayed(0.4f);
				}
				if(s>=2)
				{
					star2.GetComponent<AudioSource>().PlayDelayed(0.8f);
				}
				if(s==3)
				{
					star3.GetComponent<AudioSource>().PlayDelayed(1.2f);
				}
			
			}
			
			
			// Unlocks only when the finished level is at or above the highest unlocked. For
			// example, passing level 3 with 3 unlocked sets it to 4, while replaying level 2
			// changes nothing.
			if(GameControl.control.data.highestLevelUnlocked<=GameControl.control.data.lastLevelPlayed)
			{
				GameControl.control.data.highestLevelUnlocked = GameControl.control.data.lastLevelPlayed+1;
				GameControl.control.Save();
			}
			
			
			if(GameControl.control.data.levelhighestscores!=null)
			{
				bool found = false;
				// Updates an existing entry in place; found records that the level already had one.
				foreach(GameControl.KVPair score in GameControl.control.data.levelhighestscores)
				{
					if(score.Key==GameControl.control.data.lastLevelPlayed)
					{
						if(score.Value<GameControl.control.currentscore)
						{
							score.Value = GameControl.control.currentscore;
							GameControl.control.Save();
							
							if(highscoretext!=null)
							{
								highscoretext.SetActive(true);
							}
						}
						
						// Set even when the stored score was higher, so the level is not added a
						// second time below.
						found = true;
					}
				}
				
				if(!found)
				{
					GameControl.control.data.levelhighestscores.Add(new GameControl.KVPair(GameControl.control.data.lastLevelPlayed,GameControl.control.currentscore));
					GameControl.control.Save();
					
					if(highscoretext!=null)
					{
						highscoretext.SetActive(true);
					}
				}
			}
			else
			{
				// A null list is replaced by a new one holding just this result.
				GameControl.control.data.levelhighestscores = new System.Collections.Generic.List<GameControl.KVPair>();
				GameControl.control.data.levelhighestscores.Add(new GameControl.KVPair(GameControl.control.data.lastLevelPlayed,GameControl.control.currentscore));
				GameControl.control.Save();
				if(highscoretext!=null)
				{
					highscoretext.SetActive(true);
				}
			}
			
			
			if(GameControl.control.data.levelstars!=null)
			{
				bool found = false;
				foreach(GameControl.KVPair levelstar in GameControl.control.data.levelstars)
				{
					if(levelstar.Key==GameControl.control.data.lastLevelPlayed)
					{
						// Keeps the best star count: a lower result leaves the stored value and
						// skips the save.
						if(levelstar.Value<s)
						{
							levelstar.Value = s;
							GameControl.control.Save();
						}
						
						found = true;
					}
				}
				
				if(!found)
				{
					GameControl.control.data.levelstars.Add(new GameControl.KVPair(GameControl.control.data.lastLevelPlayed,s));
					GameControl.control.Save();
				}
			}
			else
			{
				GameControl.control.data.levelstars = new System.Collections.Generic.List<GameControl.KVPair>();
				GameControl.control.data.levelstars.Add(new GameControl.KVPair(GameControl.control.data.lastLevelPlayed,s));
				GameControl.control.Save();
			}
			
			
			GameControl.control.stats.TotalWins++;
			GameControl.control.SaveStats();
			
		}
		else
		{
			
			Comment.text = ArsenalOfComments(false);
			failsprite.SetActive(true);
			successSprite.SetActive(false);
			NextLevelButton.SetActive(false);
			LevelStatus.text = "LEVEL FAILED";
			
			Score.text = GameControl.control.currentscore.ToString();
			
			star1.SetActive(false);
			star2.SetActive(false);
			star3.SetActive(false);
			
			
			GameControl.control.stats.TotalLoses++;
			GameControl.control.SaveStats();
			
		}
		
		// Tracker failures are swallowed so the reset below still runs.
		try
        {
            AppTrackerAndroid.Event("LevelEnded");
        }
        catch { }
		
		
		// Clearing the flag stops Update from calling GameOver again next frame; the score reset
		// starts the next attempt at zero.
		GameControl.control.isCurrentGameOver = false;
		GameControl.control.currentscore = 0;
		
	}
	
	
	
	/// <summary>
	/// Picks a random phrase; the integer overload of Random.Range excludes the upper bound, so the
	/// index runs from 0 to Length-1.
	/// </summary>
	string ArsenalOfComments(bool success)
	{
		
		if(success)
		{
			string[] phrases = new string[]{
				"LOOKING SHARP",
			"YOWZA. SO NICE",
			"SENSEI WILL BE PROUD",
			"HURRAH, HURRAH",
			"A JOY TO BE A NINJA",
			"ALL COOL. NO FEAR",
			"NINJA AMAZING",
			"AWESOME JITSU",
			"YOU CAN'T TOUCH THIS",
			"WHERE ART THEE VILLAINS?!",
			"VICTORY IS MINE!",
			"NAMASTE, GOLEMS",
			"LOVELY VICTORY",
			"THUMBS UP",
			"A ROUND OF APPLAUSE!!!",
			"VIVA LA NINJA",
			"NINJAS KNOW NO MERCY"
			};
			
			return phrases[Random.Range(0,phrases.GetLength(0))];
			
		}
		else
		{
			string[] phrasesFailed = new string[]{
			"OH NO, NOT AGAIN",
			"NOT MY DAY",
			"WOKE UP TOO EARLY?",
			"ARE YOU EVEN TRYING?",
			"HAHAHAHAHAHAHAHAHAHA",
			"BETTER LUCK NEXT TIME",
			"NINJA NEVER GIVE UP",
			"LETS DO THIS AGAIN",
			"I HAVE SEEN BRIGHTER DAYS",
			"MY HONOR IS RUINED",
			"SAVE NE",
			"WE SHALL NEVER SPEAK OF THIS",
			"EVIL HAS TRIUMPHED",
			"PEACE IS ONLY A DAYDREAM",
			"ONE MORE TIME",
			"WHO CUT THE CHEESE?",
			"KKKKK",
			"TRUE WARRIORS NEVER GIVE UP",
			"TOTALLY WHIPPED",
			"OH, FIDDLESTRICKS!"
			};
			
			return phrasesFailed[Random.Range(0,phrasesFailed.GetLength(0))];
		}
		
	}
	
	
	
	
}
