/*
 * Keeps one persistent game controller across scene loads and holds the shared run state (score,
 * health, pause and end-of-level flags) that other behaviours read and write through the static
 * control field. Progress data and statistics are two separate serializable objects. Each is
 * written with BinaryFormatter to its own file under the persistent data path and read back once,
 * when the first instance wakes. Both files go through the same lock; failed writes are ignored,
 * while failed reads fall back to fresh defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class GameControl : MonoBehaviour {
	
	public static GameControl control;
	
	public bool isPaused;
	public int currentHealth;
	public int currentscore;
	public bool isCurrentLevelSuccess;
	public bool isCurrentGameOver;
	
	public GameData data = new GameData();
	public GameStats stats = new GameStats();
	private static string GameDataFilePath = string.Empty;
	private static string GameStatisticsFilePath = string.Empty;
	private static readonly object synclock = new object();
	
	public string MOBFOXBANNERID = "YOUR_MOBFOX_BANNER_ID";
	public string MOBFOXINTERSTITIALID = "YOUR_MOBFOX_INTERSTITIAL_ID";
	public string MOPUBBANNERID = "YOUR_MOPUB_BANNER_ID";
	public string LEADBOLTINTERSTTIALID = "YOUR_LEADBOLT_INTERSTITIAL_ID";
	public string LEADBOLTAUDIOID = "YOUR_LEADBOLT_AUDIO_ID";
	public string LEADBOLTAPPFIREWORKSKEY = "YOUR_LEADBOLT_APPFIREWORKS_KEY";
	
	void Awake(){
		GameDataFilePath = Application.persistentDataPath + "/preservev.aut";
		GameStatisticsFilePath = Application.persistentDataPath + "/nugnaitb.amt";
		
		// The first instance becomes the singleton, survives scene changes and loads both files.
		// Any later copy, created when a scene holding one is reloaded, destroys itself, so the
		// state held by the first is kept.
		if(control == null){
			DontDestroyOnLoad(gameObject);
			control = this;
			Load();
			LoadStats();
		}else{
			Destroy (gameObject);			
		}
	}
	
	/// <summary>
	/// Grades the current score against the table entry for the level, so level must be 1 to 16.
	/// Example: level 2 with score 800 gives 800/1030 ≈ 0.78, which reaches 0.7 and returns 3;
	/// score 400 gives about 0.39 and returns 1.
	/// </summary>
	public int GetStars(int level)
	{
		int[] highestScores = new int[]{330,1030,2009,2208,3465,4345,2068,2567,4445,4977,5000,6000,10000,8000,10000,11000};
		float d = ((float)currentscore)/(highestScores[level-1]);
		if(d>=0.7f)
		{
			return 3;
		}
		
		if(d>0.5f)
		{
			return 2;
		}
		
		else if(d>0.25f)
		{
			return 1;
		}
		return 0;
		
	}
	
	
	public void Save(){
		
		lock(synclock){
			try	{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream file = File.Create (GameDataFilePath);
				bf.Serialize(file, data);
				file.Close();			
			}
			catch	{}
		}
	}
	
	
	public void Load(){
		
		lock(synclock){
			// A missing file leaves the default GameData in place; an unreadable one is replaced
			// by a new GameData.
			if(File.Exists(GameDataFilePath))
			{
				try	{
					BinaryFormatter bf = new BinaryFormatter();
					using FileStream file = File.Open(GameDataFilePath, FileMode.Open);
					data = (GameData)bf.Deserialize(file);
					file.Close();
					
				}
				catch	{
					data = new GameData();
				}			
			}
		}
	}
	
	[System.Serializable]
	public class GameData
	{
		
		public  bool hasneverbeensaved = true;
		
		public float cameraSize = 12.0f;
		public int highestLevelUnlocked = 1;
		
		/// <summary>
		/// Per-level records keyed by level number; GameEndBehaviour adds at most one entry per key
		/// and only ever raises a stored value.
		/// </summary>
		public List<KVPair> levelstars = new List<KVPair>();
		
		public List<KVPair> levelhighestscores = new List<KVPair>();
		
		
		public DateTime lastTimePlayed = DateTime.Now;
		
		
		
		public bool isMusicMute=false;
		public int Coins = 0;
		public bool isSoundMute=false;
		public int lastLevelPlayed=0;
		public bool hasAds = true;
		
	}
	
	[Serializable]
	public class KVPair{

		public int Key;
		
		
		public int Value;
		
		public KVPair(int key, int value)
		{
			Key = key;
			
			Value = value;	
			
		}		


	}
	
	
	public void SaveStats(){
		
		lock(synclock){
			try	{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream file = File.Create (GameStatisticsFilePath);
				bf.Serialize(file, stats);
				file.Close();			
			}
			catch	{}
		}
	}
	
	
	public void LoadStats(){
		
		lock(synclock){
			if(File.Exists(GameStatisticsFilePath))
			{
				try	{
					BinaryFormatter bf = new BinaryFormatter();
					using FileStream file = File.Open(GameStatisticsFilePath, FileMode.Open);
					stats = (GameStats)bf.Deserialize(file);
					file.Close();
					
				}
				catch	{
					stats = new GameStats();
				}			
			}
		}
	}
	
	
	[System.Serializable]
	public class GameStats
	{
		public int MushroomsCollected;
		
		
		public int SmallGolemsKilled;
		
		public int SnailsKilled;
		
		public int LargeGolemsKilled;
		
		public long CoinsCollected;
		
		public int TotalWins;
		
		public int GamesPlayed;
		
		public int TotalLoses;
		
		public int HighestNumberOfDaysPlaying;
		
		public int CurrentNumberOfDaysPlaying;
		
		
		
	}
	
}
