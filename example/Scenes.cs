/*
 * Builds the scenes in code for Engine.Load. Register maps index 0 to the menu, 1 to 16 to one
 * shared level layout, 17 to the final screen and 18 to the tutorial. Engine.Load runs a builder
 * with activation messages held back, then refreshes the objects, so the fields set here are in
 * place before Awake and OnEnable. Each builder starts with Begin, which empties Widgets. Widget
 * and Button add to that list, and Program's status line prints the listed objects whose hierarchy
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the editor would have laid them out: objects with their
/// components, public fields, tags and names. Learn to Play is registered as 18, past the final
/// screen, where no script loads it.
/// </summary>
public static class Scenes
{
	public const int FinalScreen = 17;
	public const int LearnToPlay = 18;

	// The buttons, arrows and panels of the scene loaded last, for the status line.
	public static readonly List<GameObject> Widgets = new List<GameObject>();

	/// <summary>
	/// Entries are set by index, so calling this again only overwrites the same builders.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes[0] = Menu;
		// The sixteen levels share one builder, so they all get the same layout.
		for (int level = 1; level <= 16; level++)
			Engine.Scenes[level] = Level;
		Engine.Scenes[FinalScreen] = Final;
		Engine.Scenes[LearnToPlay] = Learn;
	}

	/// <summary>
	/// Positions are world positions here, so setting the parent after the position leaves the
	/// object where it was placed. The parent only groups it for activation and for
	/// GetComponentInChildren.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// Physics2D.Step skips a pair when neither object has a Rigidbody2D, so a box on an object
	/// without a body only meets bodies. A trigger box sends OnTriggerEnter2D and never pushes
	/// anything out.
	/// </summary>
	static void Box(GameObject o, float width, float height, bool isTrigger)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
	}

	/// <summary>
	/// Being listed is what lets the object appear in the status line while it is active.
	/// </summary>
	static GameObject Widget(string name, Transform parent = null)
	{
		GameObject o = Make(name, 0, 0, parent);
		Widgets.Add(o);
		return o;
	}

	static GameObject Button(string name, Transform parent = null)
	{
		GameObject o = Widget(name, parent);
		o.AddComponent<UIButton>();
		return o;
	}

	/// <summary>
	/// Labels are not listed as widgets, because UILabel prints its own text when that text
	/// changes.
	/// </summary>
	static UILabel Label(string name, Transform parent)
	{
		return Make(name, 0, 0, parent).AddComponent<UILabel>();
	}

	// Every scene holds a GameControl; only the first one stays.
	static void Begin()
	{
		// Cleared first, so the list holds only this scene's widgets and not the ones Engine.Load
		// destroyed.
		Widgets.Clear();
		Make("GameControl", 0, 0).AddComponent<GameControl>();
	}

	// Ground with its top at 0, as every level has.
	static void Ground()
	{
		// A box centred at -0.5 with height 1 spans -1 to 0; at 400 wide it reaches from -200 to
		// 200.
		Box(Make("Ground", 0, -0.5f), 400, 1, false);
	}

	// The script that ends a level won, and the tutorial.
	static GameObject Goal(float x)
	{
		// At y 0.5, a 1 by 1 box sits on the ground top and covers heights 0 to 1.
		GameObject goal = Make("Mushroom", x, 0.5f);
		Box(goal, 1, 1, true);
		goal.AddComponent<LearnTrigger>();
		goal.AddComponent<MushroomBehaviourLearn>().isLevelEnd = true;
		return goal;
	}

	static void Menu()
	{
		Begin();
		Debug.Log("The main menu is showing.");
	}

	static void Final()
	{
		Begin();
		// The skip button is made at the scene root and handed to ENDLEVEL before either one
		// wakes.
		Make("EndLevel", 0, 0).AddComponent<ENDLEVEL>().skip = Button("SkipButton").GetComponent<UIButton>();
	}

	static GameObject Star(string name, Transform parent)
	{
		GameObject star = Widget(name, parent);
		star.AddComponent<TweenPosition>();
		star.AddComponent<TweenRotation>();
		star.AddComponent<AudioSource>();
		return star;
	}

	// Player at -5, golem patrolling around 20 between borders at 8 and 32, falling platform
	// at -15, goal at 45.
	static void Level()
	{
		Begin();
		Ground();
		GameObject player = Make("Player", -5, 0.5f);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>();
		Box(player, 1, 1, false);
		player.AddComponent<CharacterControl>();

		GameObject golem = Make("LargeGolem", 20, 3.5f);
		golem.AddComponent<Animator>();
		// Kinematic, so Physics2D.Step moves it only by its own velocity, adds no gravity and
		// never pushes it out. Its trigger box is 4 by 7 and centred at 3.5, so it covers heights
		// 0 to 7.
		golem.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(golem, 4, 7, true);
		GameObject bar = Make("GolemLifeBar", 20, 7.5f, golem.transform);
		bar.AddComponent<TweenAlpha>();
		bar.AddComponent<LifeBarEnemy>().lifebar = bar.AddComponent<UISlider>();
		golem.AddComponent<LargeGolemBehaviour>();
		foreach (float x in new float[] { 8, 32 })
		{
			// The borders have no body, so Physics2D pairs them only with boxes that have one,
			// such as the golem's.
			GameObject border = Make("GolemBorder", x, 3.5f);
			border.tag = "golemborder";
			Box(border, 1, 7, true);
		}

		GameObject platform = Make("FallingPlatform", -15, 10);
		// Sleep zeroes the velocity and keeps Physics2D.Step from moving the platform, so it hangs
		// at height 10. While it sleeps it is not Dynamic, so a player landing on it is pushed out
		// instead of the platform.
		platform.AddComponent<Rigidbody2D>().Sleep();
		Box(platform, 4, 0.5f, false);
		platform.AddComponent<FallingLand>();
		Goal(45);

		GameObject controls = Make("PlayerControls", 0, 0);
		// Placed under PlayerControls, so deactivating that object takes the life bar and score
		// with it.
		LifeBar life = Make("HUD", 0, 0, controls.transform).AddComponent<LifeBar>();
		life.lifebar = life.gameObject.AddComponent<UISlider>();
		life.score = Label("ScoreLabel", life.transform);

		GameEndBehaviour end = Make("GameEnd", 0, 0).AddComponent<GameEndBehaviour>();
		end.PlayerControls = controls;
		end.GameEndPanel = Widget("GameEndPanel");
		Transform panel = end.GameEndPanel.transform;
		end.Comment = Label("Comment", panel);
		end.Score = Label("Score", panel);
		end.LevelStatus = Label("LevelStatus", panel);
		end.failsprite = Widget("FailSprite", panel);
		end.successSprite = Widget("SuccessSprite", panel);
		end.star1 = Star("Star1", panel);
		end.star2 = Star("Star2", panel);
		end.star3 = Star("Star3", panel);
		end.highscoretext = Widget("HighScoreText", panel);
		end.NextLevelButton = Button("NextLevelButton", panel);
		GameEndButtonEvents buttons = end.GameEndPanel.AddComponent<GameEndButtonEvents>();
		buttons.NextLevelButton = end.NextLevelButton;
		buttons.RestartButton = Button("RestartButton", panel);
		buttons.MenuButton = Button("MenuButton", panel);
		// Deactivated while building, so none of the panel's behaviours, GameEndButtonEvents
		// included, gets Awake or OnEnable until the panel is activated. Engine.Refresh then
		// reaches its children too.
		end.GameEndPanel.SetActive(false);

		Make("Ad", 0, 0).AddComponent<Ad>();
	}

	// Ninja at 0, PathBlocker at 6, the enemy sighting at 12, the enemy at 16, goal at 40, walls
	// at both ends.
	static void Learn()
	{
		Begin();
		Ground();
		// The walls are 10 tall and centred at 5, covering heights 0 to 10. They have no body, so
		// only the ninja's body is pushed back from them.
		Box(Make("LeftWall", -10, 5), 1, 10, false);
		Box(Make("RightWall", 50, 5), 1, 10, false);
		// Solid, so the ninja stops against it; ArrowController receives it below.
		GameObject blocker = Make("PathBlocker", 6, 5);
		Box(blocker, 1, 10, false);
		GameObject seen = Make("tallcollider", 12, 5);
		// A trigger, so walking into it sends OnTriggerEnter2D to its scripts instead of stopping
		// the ninja.
		Box(seen, 1, 10, true);
		seen.AddComponent<LearnTrigger>();
		seen.AddComponent<EnemySeen>();
		GameObject snail = Make("Snail", 16, 0.5f);
		// Solid and without a body, so the ninja is pushed back by it. The kunai's trigger box
		// passes into it and sends a trigger message.
		Box(snail, 1, 1, false);
		snail.AddComponent<LearnTrigger>();
		snail.AddComponent<SnailBehaviourLearn>();
		GameObject goal = Goal(40);

		GameObject kunai = Make("Kunai", 0, 0);
		// With gravity scale 0, the kunai keeps the straight velocity that Fire gives it.
		kunai.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(kunai, 0.5f, 0.2f, true);
		kunai.AddComponent<KunaiBehaviour>();
		// Hidden while building, so it gets no Awake until Fire first activates it.
		kunai.SetActive(false);

		GameObject ninja = Make("Ninja", 0, 0.5f);
		ninja.tag = "Player";
		ninja.AddComponent<Rigidbody2D>();
		Box(ninja, 1, 1, false);
		ninja.AddComponent<LearnTrigger>();
		CharacterControlLearn player = ninja.AddComponent<CharacterControlLearn>();
		player.kunai = kunai;

		// Status lists PlayerFollow objects beside the bodies, so the camera's place shows in the
		// status line.
		PlayerFollow follow = Make("Camera", 0, 0.5f).AddComponent<PlayerFollow>();
		follow.target = ninja.transform;

		ArrowController tutorial = Make("Tutorial", 0, 0).AddComponent<ArrowController>();
		GameObject text = Make("Instructions", 0, 0);
		tutorial.instructions = text.AddComponent<UILabel>();
		tutorial.typewriter = text.AddComponent<TypewriterEffect>();
		tutorial.LeftButton = Button("LeftButton");
		tutorial.RightButton = Button("RightButton");
		tutorial.UpButton = Button("UpButton");
		tutorial.FireButton = Button("FireButton");
		tutorial.PauseButton = Button("PauseButton");
		tutorial.LifeBar = Widget("LifeBar").AddComponent<UISlider>();
		tutorial.BackToMainMenuButon = Button("BackToMainMenuButton");
		tutorial.LeftButtonArrow = Widget("LeftButtonArrow");
		tutorial.RightButtonArrow = Widget("RightButtonArrow");
		tutorial.UpButtonArrow = Widget("UpButtonArrow");
		tutorial.FireButtonArrow = Widget("FireButtonArrow");
		tutorial.PauseButtonArrow = Widget("PauseButtonArrow");
		tutorial.LifeBarArrow = Widget("LifeBarArrow");
		tutorial.MushroomArrow = Widget("MushroomArrow");
		tutorial.CharacterPointArrow = Widget("CharacterPointArrow");
		tutorial.PathBlocker = blocker;
		tutorial.ninja = ninja.transform;
		tutorial.endlevelobject = goal.transform;
		tutorial.CameraCharacter = follow;

		GameObject controls = Make("Controls", 0, 0);
		controls.AddComponent<LearnTrigger>();
		PlayButtonsEventsLearn buttons = controls.AddComponent<PlayButtonsEventsLearn>();
		buttons.LeftButton = tutorial.LeftButton;
		buttons.RightButton = tutorial.RightButton;
		buttons.UpButton = tutorial.UpButton;
		buttons.FireButton = tutorial.FireButton;
		buttons.playercontol = player;
	}
}
