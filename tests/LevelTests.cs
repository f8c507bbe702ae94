/*
 * Plays numbered levels through the Engine and checks gameplay and the progress kept by
 * GameControl: the large golem's patrol, chase, attacks and death, kunai hits, player health, the
 * win and loss screens, star thresholds, best scores and unlocks, scene buttons, saves that are
 * read back or reset, the falling platform, and ads. Helpers set the score or the health and move
 * the player, then run a little engine time so the scene can react before the asserts.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	static LargeGolemBehaviour Golem { get { return Get<LargeGolemBehaviour>("LargeGolem"); } }

	static void Play(int level)
	{
		Program.Open(level);
		Engine.Run(0.1f);
	}

	// Wins the level with this score by walking onto its goal.
	static void Win(int score)
	{
		Control.currentscore = score;
		Move("Player", 45, 0.5f);
		Engine.Run(0.2f);
	}

	static void Lose()
	{
		// 100 damage matches the player's full starting health of 100, so the level is failed.
		Get<CharacterControl>("Player").TakeDamage(100);
		Engine.Run(0.1f);
	}

	// A kunai as the ninja throws them, flying left.
	static GameObject Kunai(float x, float y)
	{
		GameObject kunai = new GameObject("Kunai");
		kunai.transform.position = new Vector3(x, y, 0);
		// Zero gravity keeps the kunai level, so at 12 units per second a kunai started at x 35
		// reaches x 27 in about 0.67 seconds.
		kunai.AddComponent<Rigidbody2D>().gravityScale = 0;
		kunai.GetComponent<Rigidbody2D>().velocity = new Vector2(-12, 0);
		BoxCollider2D box = kunai.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.5f, 0.2f);
		box.isTrigger = true;
		kunai.AddComponent<KunaiBehaviour>();
		return kunai;
	}

	[Fact]
	public void GolemSeesThePlayerWalksUpAndHitsEveryFewSeconds()
	{
		Play(1);
		Move("Player", 24, 0.5f);
		// Seven seconds let the golem walk up to the player at x 24 and land one hit of 20; four
		// more seconds land a second hit.
		Engine.Run(7);
		Assert.Equal(80, Control.currentHealth);
		Assert.InRange(Golem.transform.position.x, 23, 24);
		Engine.Run(4);
		Assert.Equal(60, Control.currentHealth);
	}

	[Fact]
	public void GolemPatrolsAroundItsStartWithoutSeeingBehindIt()
	{
		Play(1);
		Engine.Run(6);
		Assert.Equal(20, Golem.transform.position.x);
		Engine.Run(4);
		Assert.True(Golem.transform.position.x > 20);
		for (int second = 0; second < 60; second++)
		{
			Engine.Run(1);
			// The patrol stays within 10 units of its start at x 20, with 0.1 of tolerance, and
			// the player's health stays full.
			Assert.InRange(Golem.transform.position.x, 9.9f, 30.1f);
		}
		Assert.Equal(100, Control.currentHealth);
	}

	[Fact]
	public void ChasingGolemStopsAtItsBorder()
	{
		Play(1);
		Move("Player", 24, 0.5f);
		Engine.Run(0.1f);
		// After the golem sees the player at x 24, the player moves to x 40, past the border at x
		// 30, so the chase must stop just inside it.
		Move("Player", 40, 0.5f);
		Engine.Run(20);
		Assert.InRange(Golem.transform.position.x, 29, 30);
		Assert.Equal(100, Control.currentHealth);
	}

	[Fact]
	public void GolemShowsDamageOnItsBarAndDiesOnce()
	{
		Play(1);
		LargeGolemBehaviour golem = Golem;
		golem.TakeDamage(120);
		Engine.Run(0.1f);
		// 120 damage leaves the bar at 0.5, so the golem's full health is 240; the next 120 and 25
		// take it past zero, and the kill must be counted once.
		Assert.Equal(0.5f, Get<UISlider>("GolemLifeBar").value, 3);
		golem.TakeDamage(120);
		golem.TakeDamage(25);
		Engine.Run(1);
		Assert.False(Shown("LargeGolem"));
		Assert.Equal(1352, Control.currentscore);
		NewStart();
		Assert.Equal(1, Control.stats.LargeGolemsKilled);
	}

	[Fact]
	public void KunaiDamagesWhatItHitsPassingBordersAndTallColliders()
	{
		Play(1);
		GameObject tall = new GameObject("tallcollider");
		tall.transform.position = new Vector3(27, 1, 0);
		tall.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject kunai = Kunai(35, 1);
		Engine.Run(2);
		// The kunai passes through the tall trigger and hits the golem for 25, from 240 down to
		// 215.
		Assert.Equal(215, Golem.Health);
		Assert.False(kunai.activeSelf);

		GameObject atPlayer = Kunai(-3, 0.5f);
		Engine.Run(1);
		Assert.False(atPlayer.activeSelf);
		Assert.Equal(100, Control.currentHealth);
	}

	[Fact]
	public void PlayerStartsFullShowsHealthAndLosesTheLevelOnce()
	{
		Play(1);
		Assert.Equal(100, Control.currentHealth);
		Get<CharacterControl>("Player").TakeDamage(30);
		Engine.Run(0.1f);
		// The bar shows health as a fraction of 100, so 30 damage leaves 0.7.
		Assert.Equal(0.7f, Get<UISlider>("HUD").value, 3);
		Lose();
		Assert.Equal("LEVEL FAILED", Get<UILabel>("LevelStatus").text);
		Assert.NotEmpty(Get<UILabel>("Comment").text);
		Assert.False(Shown("Star1") || Shown("NextLevelButton") || Shown("HUD"));
		int health = Control.currentHealth;
		Get<CharacterControl>("Player").TakeDamage(20);
		Engine.Run(0.1f);
		Assert.Equal(health, Control.currentHealth);
		Assert.Equal(1, Control.stats.TotalLoses);
	}

	[Fact]
	public void WinShowsPassedScoreStarsAndUnlocksTheNextLevel()
	{
		Play(1);
		Win(250);
		Assert.Equal("LEVEL PASSED", Get<UILabel>("LevelStatus").text);
		Assert.NotEmpty(Get<UILabel>("Comment").text);
		Assert.Equal("250", Get<UILabel>("Score").text);
		Assert.True(Shown("Star3") && Shown("HighScoreText") && Shown("NextLevelButton"));
		Assert.Equal(2, Control.data.highestLevelUnlocked);
		Assert.Equal(1, Control.stats.TotalWins);
	}

	[Theory]
	[InlineData(232, 3)]
	[InlineData(230, 2)]
	[InlineData(165, 1)]
	[InlineData(82, 0)]
	public void StarsFollowTheScoreThresholds(int score, int stars)
	{
		Play(1);
		Control.currentscore = score;
		Assert.Equal(stars, Control.GetStars(1));
	}

	[Fact]
	public void ReplayKeepsTheBestScoreAndStarsAndUnlocksOnlyFromTheFrontier()
	{
		Play(1);
		Win(250);
		// Raising the frontier to 5 checks that replaying level 1 leaves it alone; a worse score
		// of 100 keeps the saved 250 and three stars, while 300 replaces them.
		Control.data.highestLevelUnlocked = 5;
		Click("RestartButton");
		Win(100);
		Assert.True(Shown("Star1"));
		Assert.False(Shown("Star2") || Shown("HighScoreText"));
		Assert.Equal(250, Control.data.levelhighestscores.Single().Value);
		Assert.Equal(3, Control.data.levelstars.Single().Value);
		Assert.Equal(5, Control.data.highestLevelUnlocked);
		Click("RestartButton");
		Win(300);
		Assert.True(Shown("HighScoreText"));
		Assert.Equal(300, Control.data.levelhighestscores.Single().Value);
	}

	[Fact]
	public void NextRestartAndMenuButtons()
	{
		Play(16);
		Win(0);
		Click("NextLevelButton");
		Assert.Equal(Scenes.FinalScreen, Application.loadedLevel);
		Play(3);
		Lose();
		Click("RestartButton");
		Assert.Equal(3, Application.loadedLevel);
		Lose();
		Click("MenuButton");
		Assert.Equal(0, Application.loadedLevel);
		NewStart();
		Assert.Equal(17, Control.data.lastLevelPlayed);
		Assert.Equal(2, Control.stats.GamesPlayed);
	}

	[Fact]
	public void OneGameControlIsKeptAndProgressIsReadBackOrReset()
	{
		Play(1);
		Assert.Single(Object.FindObjectsOfType<GameControl>());
		Win(500);
		NewStart();
		Assert.Equal(2, Control.data.highestLevelUnlocked);
		Assert.Equal(1, Control.stats.TotalWins);
		// Overwriting every save file must make NewStart fall back to level 1 unlocked and no
		// wins.
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
			File.WriteAllText(file, "corrupt");
		NewStart();
		Assert.Equal(1, Control.data.highestLevelUnlocked);
		Assert.Equal(0, Control.stats.TotalWins);
	}

	[Fact]
	public void FallingPlatformFallsUnderThePlayerAndStopsWhenLeft()
	{
		Play(1);
		Transform platform = GameObject.Find("FallingPlatform").transform;
		Engine.Run(1);
		Assert.Equal(10, platform.position.y);
		// Standing at y 11 on the platform at x -15 makes the platform fall; once the player moves
		// to x -5, it must hold its height.
		Move("Player", -15, 11);
		Engine.Run(0.5f);
		Assert.True(platform.position.y < 10);
		Move("Player", -5, 0.5f);
		Engine.Run(0.1f);
		float stopped = platform.position.y;
		Engine.Run(1);
		Assert.Equal(stopped, platform.position.y);
	}

	[Theory]
	[InlineData(Ad.AdType.INTERSTITIAL, "display")]
	[InlineData(Ad.AdType.AUDIO, "audio")]
	public void OnAndroidOneAdOfTheChosenTypeLoadsAfterThirtySeconds(Ad.AdType type, string kind)
	{
		// The platform is set before Play and the ad type after it; by 69 seconds exactly one load
		// of that kind must be logged.
		Application.platform = RuntimePlatform.Android;
		Play(1);
		Get<Ad>("Ad").adtype = type;
		Engine.Run(29);
		Assert.Contains("would start a session", output.ToString());
		Assert.DoesNotContain("would load an ad", output.ToString());
		Engine.Run(40);
		Assert.Single(Regex.Matches(output.ToString(), "would load an ad of type " + kind));
	}

	[Fact]
	public void NoAdOffAndroidOrWithAdsOff()
	{
		Play(1);
		Engine.Run(31);
		Assert.DoesNotContain("would start a session", output.ToString());
		Application.platform = RuntimePlatform.Android;
		Play(1);
		Control.data.hasAds = false;
		Engine.Run(31);
		Assert.DoesNotContain("would load an ad", output.ToString());
	}

	[Fact]
	public void FinalScreenReportsTheLastLevelAndSkipsToTheMenu()
	{
		Program.Open(Scenes.FinalScreen);
		Engine.Run(0.1f);
		Assert.Contains("would send event LastLevelReached", output.ToString());
		Click("SkipButton");
		Assert.Equal(0, Application.loadedLevel);
	}
}
