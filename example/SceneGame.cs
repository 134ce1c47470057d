// The host's scene: the game world (road, gimmicks, items, player, cameras, ink, the in-game UI) and its prefabs,
// as the editor's scene and prefab files held them. Blank sprites stand for the art.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	public static GameObject GameRoot;
	public static GameUI GameUIComponent;
	public static Camera TutorialCamera, GameCamera;

	// Unity's built-in "UI" layer: the in-game buttons, which GameUI's GUILayerMask includes.
	const int UILayer = 5;
	// The in-game UI and the tutorial overlay sit apart from the road, each seen by its own camera.
	static readonly Vector3 OverlayOrigin = new Vector3(100f, 0f, 0f);
	// GUI camera: 1 world unit = 100 pixels of the 640 x 1136 screen.
	const float GUISize = 5.68f;
	// Game camera: the 5.1-wide road fits the 7.2-wide view.
	const float GameViewSize = 6.4f;
	/// <summary>
	/// Lane spacing: the lanes sit at x -1.7, 0 and 1.7, and three of them make the 5.1-wide road.
	/// </summary>
	const float Lane = 1.7f;

	/// <summary>The game world. Creation order is Awake order: RoadCommon before the gimmicks that read its lane
	/// width (GimmickManager fills its pool in its Awake), the player before the clear line that reads it.</summary>
	static void BuildGame()
	{
		GameRoot = Child(null, "Game");
		Child(GameRoot, "RoadCommon", typeof(RoadCommon));
		BuildGameCameras();
		BuildStage();
		BuildPlayer();
		BuildGimmickManager();
		BuildItemManager();
		BuildInk();
		BuildGameUI();
		BuildTutorial();
	}

	//===================================================================================
	// Cameras, effects that follow them
	//===================================================================================

	static void BuildGameCameras()
	{
		// The game camera: PlayerCamera keeps it above the player (z stays -10).
		GameObject gameCamera = Child(GameRoot, "PlayerCamera", new Vector3(0f, 1.8f, -10f), typeof(Camera), typeof(PlayerCamera));
		// The MainCamera tag makes this the camera Camera.main returns.
		gameCamera.tag = "MainCamera";
		GameCamera = OrthoCamera(gameCamera, GameViewSize, true);
		// Collected items fly to the item counter under the camera (Item's target is in this space).
		Child(gameCamera, "MoveItemParent", new Vector3(0f, 0f, 10f));
		Effect(gameCamera, "BonusEffect", new Vector3(0f, 0f, 10f));

		// The tutorial overlay's camera, shown during the tutorial only.
		GameObject tutorialCamera = Child(GameRoot, "TutorialCamera", OverlayOrigin + new Vector3(0f, 0f, -10f), typeof(Camera));
		// Starts disabled.
		TutorialCamera = OrthoCamera(tutorialCamera, GameViewSize, false);

		// The score over the player and the damage splash: PlayerCamera moves them with the camera.
		GameObject score = Child(GameRoot, "InGameScore", typeof(TextMesh), typeof(Animator), typeof(InGameScore));
		score.GetComponent<TextMesh>().text = "0";
		GameObject damage = Child(GameRoot, "DamageInk", typeof(Animator), typeof(DamageInk));
		// The splash covers the whole 7.2 × 12.8 view and starts hidden.
		SpriteOn(damage, "DamageInk", 7.2f, 12.8f).enabled = false;
	}

	static Camera OrthoCamera(GameObject go, float size, bool enabled)
	{
		Camera camera = go.GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = size;
		camera.enabled = enabled;
		return camera;
	}

	//===================================================================================
	// Road and background
	//===================================================================================

	static void BuildStage()
	{
		// The start area that the tutorial fades in.
		GameObject stage = Child(GameRoot, "Stage");
		SpriteChild(stage, "StartGate", new Vector3(0f, -1.2f, 0f), RoadCommon.STAGE_WIDTH, 1f);
		SpriteChild(stage, "StartLine", new Vector3(0f, 0.8f, 0f), RoadCommon.STAGE_WIDTH, 0.1f);

		// Background pieces 12.8 high (BackgroundManager reads the height from the sprite) and the walls beside them.
		GameObject background = Child(null, "BackGround", typeof(BackGround));
		SpriteOn(background, "BackGround", 7.2f, 12.8f);
		Prefab(background);
		GameObject wall = Child(null, "Wall", typeof(Wall));
		SpriteChild(wall, "WallLeft", new Vector3(-2.9f, 0f, 0f), 0.7f, 12.8f);
		SpriteChild(wall, "WallRight", new Vector3(2.9f, 0f, 0f), 0.7f, 12.8f);
		Prefab(wall);
		BackgroundManager backgrounds = Child(GameRoot, "BackgroundManager", typeof(BackgroundManager)).GetComponent<BackgroundManager>();
		Set(backgrounds, "m_BackgroundPrefab", background.GetComponent<BackGround>());
		Set(backgrounds, "m_WallPrefab", wall.GetComponent<Wall>());

		// A road piece: the three lanes, 5.1 wide and 1.6 high; StageManager lays 13 of them and recycles them.
		GameObject road = Child(null, "Road", typeof(Road));
		SpriteOn(road, "Road", RoadCommon.STAGE_WIDTH, 1.6f);
		Prefab(road);
		StageManager stages = Child(GameRoot, "StageManager", typeof(StageManager)).GetComponent<StageManager>();
		Set(stages, "m_RoadPrefab", road.GetComponent<Road>());
	}

	//===================================================================================
	// Player
	//===================================================================================

	static void BuildPlayer()
	{
		GameObject go = Child(GameRoot, "Player", typeof(Rigidbody2D), typeof(Animator), typeof(Player));
		Player player = go.GetComponent<Player>();
		GameObject sprite = SpriteChild(go, "PlayerSprite", Vector3.zero, 0.8f, 0.8f).gameObject;

		// Hits, passing lines, items and the clear line all meet this collider; its radii come from the ninja.
		GameObject collider = Child(go, "PlayerCollider", typeof(CircleCollider2D), typeof(CircleCollider2D));
		collider.tag = "Player";
		// GetComponents returns the two circles in the order added: [0] is centred, [1] is smaller
		// and raised 0.2.
		CircleCollider2D[] circles = collider.GetComponents<CircleCollider2D>();
		circles[0].radius = 0.15f;
		circles[1].radius = 0.11f;
		circles[1].offset = new Vector2(0f, 0.2f);
		foreach (CircleCollider2D circle in circles)
		{
			// As triggers they report contacts without pushing anything.
			circle.isTrigger = true;
		}

		GameObject lose = Child(go, "PlayerLose");
		foreach (string name in new[] { "Lose1", "Lose2", "Lose3" })
		{
			// Hidden at start.
			SpriteChild(lose, name, Vector3.zero, 3f, 3f).enabled = false;
		}
		Effect(go, "PlayerTrail", Vector3.zero);
		// Starts inactive.
		Effect(go, "ExplosionEffect", Vector3.zero).gameObject.SetActive(false);
		Effect(go, "WarningEffect", Vector3.zero);

		// The comment balloon beside the ninja.
		GameObject comment = Child(go, "PlayerComment", new Vector3(-0.89f, 0.3f, 0f), typeof(Animator), typeof(PlayerComment));
		PlayerComment playerComment = comment.GetComponent<PlayerComment>();
		Set(playerComment, "m_BackGround", SpriteChild(comment, "CommentBalloon", Vector3.zero, 1.2f, 0.8f).gameObject);
		Set(playerComment, "m_CommentSpriteRenderer", SpriteChild(comment, "Comment", Vector3.zero, 1f, 0.6f));
		Set(playerComment, "m_CommentAnimator", comment.GetComponent<Animator>());
		Set(playerComment, "m_CommentSprites", Blanks("Comment_", 3, 1f, 0.6f));

		Set(player, "m_PlayerLoseObject", lose);
		Set(player, "m_PlayerSprite", sprite);
		Set(player, "m_Speed", 6.3f);
		// Sideways speed: Player.UpdateControl moves (m_SpeedX * dt)^2 a frame, a lane change in ~0.1 s.
		player.m_SpeedX = 30f;
		player.AddSpeed = 0.5f;
		player.GameCamera = GameCamera;

		// What the ninja's clips call (their animation events).
		Animator animator = go.GetComponent<Animator>();
		animator.AddClipEvent("SUPERARMOR", 1.5f, "EndSuperArmor");
		animator.AddClipEvent("RUN", 0f, "EnableTrail");
		animator.AddClipEvent("ROLL_RIGHT", 0.05f, "PlayRoll");
		animator.AddClipEvent("ROLL_LEFT", 0.05f, "PlayRoll");
	}

	//===================================================================================
	// Gimmicks
	//===================================================================================

	static void BuildGimmickManager()
	{
		GimmickManager manager = Child(GameRoot, "GimmickManager", typeof(GimmickManager)).GetComponent<GimmickManager>();
		manager.SyurikenTrailPrefab = Prefab(Child(null, "SyurikenTrail", typeof(ParticleSystem)));
		// BonusEffect must already exist under the game camera, so BuildGameCameras has to run
		// before this.
		manager.BonusEffectParticle = GameCamera.transform.Find("BonusEffect").GetComponent<ParticleSystem>();

		// The dots that draw a moving gimmick's path.
		GameObject moveLine = Prefab(SpriteChild(null, "MoveLineDot", Vector3.zero, 0.15f, 0.15f).gameObject);

		// Each gimmick sits on its road's row 0 and leaves a lane free (its item positions are where the ninja may be);
		// reversed ones are the road turned 180 degrees about Y. Lanes are at x -1.7, 0, 1.7.
		var prefabs = new List<GimmickPrefabModel>();
		void Add(GimmickType type, GameObject go)
		{
			GimmickTypeAbstract script = go.GetComponent<GimmickTypeAbstract>();
			// Only moving gimmicks take the dot prefab that draws their path.
			if (script is MoveGimmickTypeAbstract)
			{
				Set(script, "m_MoveLinePrefab", moveLine);
			}
			prefabs.Add(new GimmickPrefabModel { GimmickType = type, GimmickTypePrefab = Prefab(go).GetComponent<GimmickTypeAbstract>() });
		}

		GameObject g;
		g = NewGimmick(typeof(GimmickType_1));
		// Centre lane only; the side lanes stay free.
		Syuriken(g, "Syuriken", 0f, 0f);
		Add(GimmickType.TYPE_1, g);

		g = NewGimmick(typeof(GimmickType_2));
		// Left and centre; the right lane stays free.
		Syuriken(g, "Syuriken1", -Lane, 0f);
		Syuriken(g, "Syuriken2", 0f, 0f);
		Add(GimmickType.TYPE_2, g);

		g = NewGimmick(typeof(GimmickType_3));
		// Left and right; the centre lane stays free.
		Syuriken(g, "Syuriken1", -Lane, 0f);
		Syuriken(g, "Syuriken2", Lane, 0f);
		Add(GimmickType.TYPE_3, g);

		// A dragon that lunges one lane across.
		g = NewGimmick(typeof(GimmickType_4), typeof(Animator));
		Dragon(g, -Lane);
		Add(GimmickType.TYPE_4, g);

		// Two shuriken circling the left lane's centre (the script shifts them 1.7 left): radius 1.7.
		g = NewGimmick(typeof(GimmickType_5));
		// Shifted 1.7 left by the script, these end at 0 and -3.4, both 1.7 from the left lane at
		// -1.7.
		Syuriken(g, "Syuriken1", Lane, 0f);
		Syuriken(g, "Syuriken2", -Lane, 0f);
		Add(GimmickType.TYPE_5, g);

		// One shuriken circling between the left and centre lanes: radius 0.85.
		g = NewGimmick(typeof(GimmickType_6));
		Syuriken(g, "Syuriken", 0.85f, 0f);
		Add(GimmickType.TYPE_6, g);

		// A pair of shuriken sliding one lane, two lanes.
		g = NewGimmick(typeof(GimmickType_7));
		SyurikenSet(g, -Lane);
		Add(GimmickType.TYPE_7, g);
		g = NewGimmick(typeof(GimmickType_8));
		SyurikenSet(g, -Lane);
		Add(GimmickType.TYPE_8, g);

		// Shuriken flying diagonally down the road.
		g = NewGimmick(typeof(GimmickType_9));
		Syuriken(g, "Syuriken", -Lane, 0f);
		Add(GimmickType.TYPE_9, g);
		g = NewGimmick(typeof(GimmickType_10));
		Syuriken(g, "Syuriken", 0f, 0f);
		Add(GimmickType.TYPE_10, g);

		// Bamboo thrust out of the left wall, one lane; two lanes less 0.65 from the wall (with easeInOutBack's 10%
		// overshoot it still misses the right lane).
		g = NewGimmick(typeof(GimmickType_11));
		Bamboo(g, "Bamboo", "BambooSplash", -Lane, 0f);
		Add(GimmickType.TYPE_11, g);
		g = NewGimmick(typeof(GimmickType_12));
		Bamboo(g, "Bamboo", "BambooSplash", -2.3f, 0f);
		Add(GimmickType.TYPE_12, g);

		g = NewGimmick(typeof(GimmickType_13));
		Syuriken(g, "Syuriken", -Lane, 0f);
		Add(GimmickType.TYPE_13, g);

		g = NewGimmick(typeof(GimmickType_14));
		Syuriken(g, "Syuriken1", -Lane, 0f);
		Syuriken(g, "Syuriken2", Lane, 0f);
		Add(GimmickType.TYPE_14, g);

		g = NewGimmick(typeof(GimmickType_15));
		Bamboo(g, "Bamboo1", "BambooSplash1", -Lane, 0.5f);
		Bamboo(g, "Bamboo2", "BambooSplash2", -Lane, -0.5f);
		Add(GimmickType.TYPE_15, g);

		// The fire-breathing dragon: its fire is the clip's art (no clip here turns it on), the dragon hurts.
		g = NewGimmick(typeof(GimmickType_16), typeof(Animator));
		Dragon(g, -Lane);
		SpriteChild(g, "Dragon_Fire", new Vector3(0.85f, 0f, 0f), 3.4f, 0.8f);
		Add(GimmickType.TYPE_16, g);

		// A pair of shuriken sweeping the whole row from wall to wall, again and again.
		g = NewGimmick(typeof(GimmickType_17));
		// -2.5 × 1.7 = -4.25, beyond the walls at x ±2.9, so the pair starts off the road. The
		// effects sit at both ends of the sweep.
		SyurikenSet(g, -2.5f * Lane);
		Effect(g, "SmokeEffect", new Vector3(-2.5f * Lane, 0f, 0f));
		Effect(g, "SplatEffect", new Vector3(2.5f * Lane, 0f, 0f));
		Add(GimmickType.TYPE_17, g);

		// The bonus rows: an item in each lane (named Bonus: the road destroys it when recycled).
		g = NewGimmick(typeof(BonusGimmick), null, "BonusGimmick");
		// lane -1, 0, 1 gives x -1.7, 0, 1.7.
		for (int lane = -1; lane <= 1; lane++)
		{
			ItemObject(g, "Item", new Vector3(lane * Lane, 0f, 0f));
		}
		Add(GimmickType.BONUS, g);

		Add(GimmickType.CLEAR, ClearGimmick());

		// Assigned once, after every prefab is in the list.
		Set(manager, "m_GimmickPrefabModelList", prefabs);
	}

	/// <summary>A gimmick prefab root (named after its script: the road and the stage look for "Gimmick" in the name)
	/// with the passing line just above its row (below the next road's row): the ninja crossing it scores.</summary>
	static GameObject NewGimmick(Type script, Type extra = null, string name = null)
	{
		// The name falls back to the script's type name.
		GameObject go = extra == null ? Child(null, name ?? script.Name, script) : Child(null, name ?? script.Name, extra, script);
		// y 0.9 lies between this row (0) and the next road's row at 1.6, one road piece higher.
		// The 0.2-high line spans the whole 5.1 road.
		GameObject passing = Child(go, "GimmickPassing", new Vector3(0f, 0.9f, 0f), typeof(BoxCollider2D), typeof(GimmickPassing));
		BoxCollider2D line = passing.GetComponent<BoxCollider2D>();
		line.size = new Vector2(RoadCommon.STAGE_WIDTH, 0.2f);
		line.isTrigger = true;
		return go;
	}

	static GameObject Syuriken(GameObject parent, string name, float x, float y)
	{
		// The 0.4 hit radius sits inside the 0.9 sprite, whose half-width is 0.45.
		GameObject go = SpriteChild(parent, name, new Vector3(x, y, 0f), 0.9f, 0.9f).gameObject;
		Circle(go, 0.4f);
		return go;
	}

	static void SyurikenSet(GameObject parent, float x)
	{
		GameObject set = Child(parent, "SyurikenSet", new Vector3(x, 0f, 0f));
		Circle(SpriteChild(set, "SyurikenLeft", new Vector3(-0.5f, 0f, 0f), 0.6f, 0.6f).gameObject, 0.3f);
		Circle(SpriteChild(set, "SyurikenRight", new Vector3(0.5f, 0f, 0f), 0.6f, 0.6f).gameObject, 0.3f);
	}

	static void Dragon(GameObject parent, float x)
	{
		GameObject dragon = SpriteChild(parent, "Dragon", new Vector3(x, 0f, 0f), 1.4f, 1f).gameObject;
		// The 1.2 × 0.8 hit box is smaller than the 1.4 × 1 sprite.
		Box(dragon, 1.2f, 0.8f);
	}

	/// <summary>A bamboo pole (0.9 wide) and the splash where it leaves the wall (a body of its own, so that it meets
	/// the pole; the ninja ignores it).</summary>
	static void Bamboo(GameObject parent, string name, string splashName, float x, float y)
	{
		Box(SpriteChild(parent, name, new Vector3(x, y, 0f), 0.9f, 0.4f).gameObject, 0.9f, 0.4f);
		// -2.55 is half the 5.1 road, so the splash sits at the left road edge, at the pole's
		// height.
		GameObject splash = Child(parent, splashName, new Vector3(-2.55f, y, 0f), typeof(Rigidbody2D), typeof(Animator), typeof(BambooSplash));
		splash.GetComponent<BambooSplash>().BambooSplashAnimator = splash.GetComponent<Animator>();
		Box(splash, 0.9f, 0.5f);
	}

	/// <summary>The clear line across the road: cutting it raises the speed level.</summary>
	static GameObject ClearGimmick()
	{
		GameObject go = Child(null, "GimmickType_Clear", typeof(Animator), typeof(GimmickType_Clear));
		// The clear line spans the full road width.
		Box(go, RoadCommon.STAGE_WIDTH, 0.3f);
		GimmickType_Clear clear = go.GetComponent<GimmickType_Clear>();

		GameObject cutLine = Child(go, "CutLine");
		Set(clear, "m_CutLineGameObject", cutLine);
		Set(clear, "m_LineSpriteRenderer", SpriteChild(cutLine, "Line", Vector3.zero, RoadCommon.STAGE_WIDTH, 0.1f));
		// Each cut half is 2.55 wide, half the road, centred 1.3 either side.
		Set(clear, "m_CutRopeLeftSpriteRenderer", SpriteChild(cutLine, "CutLeft", new Vector3(-1.3f, 0f, 0f), 2.55f, 0.1f));
		Set(clear, "m_CutRopeRightSpriteRenderer", SpriteChild(cutLine, "CutRight", new Vector3(1.3f, 0f, 0f), 2.55f, 0.1f));
		SpriteRenderer text = SpriteChild(go, "CutText", new Vector3(0f, 3.6f, 0f), 2f, 1f);
		Set(clear, "m_CutText", text.gameObject);
		Set(clear, "m_CutTextSpriteRenderer", text);
		Set(clear, "m_BonusStageTextSprite", Blank("BonusStageText", 3f, 1f));
		// Rope pictures: whole, cut left/right, bonus whole, bonus cut left/right, and the bonus cuts in lanes 1 and 3.
		Set(clear, "m_RopeSprites", Blanks("Rope_", 10, RoadCommon.STAGE_WIDTH, 0.1f));
		Set(clear, "m_CutTextSprites", Blanks("CutText_", 3, 2f, 1f));
		return go;
	}

	//===================================================================================
	// Items
	//===================================================================================

	static void BuildItemManager()
	{
		ItemManager items = Child(GameRoot, "ItemManager", typeof(ItemManager)).GetComponent<ItemManager>();
		Set(items, "m_ItemPrefab", Prefab(ItemObject(null, "Item", Vector3.zero)));
		// MoveItemParent is created in BuildGameCameras, which has to run first.
		items.MoveItemParent = GameCamera.transform.Find("MoveItemParent").gameObject;
	}

	static GameObject ItemObject(GameObject parent, string name, Vector3 position)
	{
		GameObject item = SpriteChild(parent, name, position, 0.6f, 0.6f).gameObject;
		item.tag = "Item";
		Circle(item, 0.35f);
		item.AddComponent<Item>();
		Effect(item, "Smoke", Vector3.zero);
		Effect(item, "SmokeTrail", Vector3.zero);
		return item;
	}

	//===================================================================================
	// Ink
	//===================================================================================

	static void BuildInk()
	{
		// The rising ink lives at fixed heights (-10 to -4.3) seen by its own camera, which follows the game camera in x.
		GameObject inkCamera = Child(GameRoot, "InkCamera", new Vector3(0f, 0f, -10f), typeof(Camera), typeof(InkCamera));
		OrthoCamera(inkCamera, GameViewSize, true);
		inkCamera.GetComponent<InkCamera>().GameCamera = GameCamera;

		GameObject ink = Child(GameRoot, "Ink", new Vector3(0f, -10f, 0f), typeof(Ink));
		// Its top edge is the ink's height.
		Set(ink.GetComponent<Ink>(), "m_InkSprite", SpriteChild(ink, "InkSprite", new Vector3(0f, -6.4f, 0f), 7.2f, 12.8f).gameObject);
	}

	//===================================================================================
	// Tutorial
	//===================================================================================

	static void BuildTutorial()
	{
		// The overlay over the three lanes, seen by the tutorial camera; shown while the tutorial runs.
		GameObject tutorial = Child(GameRoot, "Tutorial", OverlayOrigin, typeof(Animator));
		// Each mask is one lane (1.7) wide, centred on its lane.
		SpriteChild(tutorial, "LeftMask", new Vector3(-Lane, 0f, 0f), Lane, 12.8f);
		SpriteChild(tutorial, "CenterMask", Vector3.zero, Lane, 12.8f);
		SpriteChild(tutorial, "RightMask", new Vector3(Lane, 0f, 0f), Lane, 12.8f);
		SpriteChild(tutorial, "TapButton", new Vector3(0f, -2.5f, 0f), 2f, 1f).gameObject.AddComponent<Animator>();
		SpriteChild(tutorial, "Title", new Vector3(0f, 3f, 0f), 4f, 2f);

		// The tutorial's Skip, at the bottom of the screen (~ (320, 100)); the GUI camera's ray finds it.
		GameObject skip = GUIButton(tutorial, "Skip", new Vector3(0f, -4.68f, 0f), new Vector3(3f, 1f, 1f), "PressSkip");
		SpriteOn(skip, "Skip", 3f, 1f);
		// Built active, then switched off.
		tutorial.SetActive(false);
	}

	//===================================================================================
	// In-game UI
	//===================================================================================

	static void BuildGameUI()
	{
		// Game_State_Result hides the GUI camera's parent during the result.
		GameObject root = Child(null, "GameUI Root", OverlayOrigin);
		root.layer = UILayer;
		GameObject ui = Child(root, "GameUI", new Vector3(0f, 0f, -10f), typeof(Camera), typeof(GameUI));
		GameUIComponent = ui.GetComponent<GameUI>();
		// Starts disabled. 5.68 is half the view height: 1136 px / 2 / 100 px per unit.
		GameUIComponent.GUICamera = OrthoCamera(ui, GUISize, false);
		// Bit 5 only: 1 << 5 = 32.
		GameUIComponent.GUILayerMask = 1 << UILayer;
		GameUIComponent.ControllerEnabled = true;
		GameUIComponent.BackKeyEnabled = true;

		// Widgets in front of the camera (z 0), placed in screen pixels / 100 from the centre.
		UILabel itemCount = Child(ui, "ItemCount", new Vector3(1.6f, 5.32f, 10f), typeof(UILabel)).GetComponent<UILabel>();
		itemCount.text = "0";
		var lifes = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			// Lives at x -2.8, -2.3, -1.8, -1.3, -0.8.
			lifes.Add(Child(ui, "Life" + (i + 1), new Vector3(-2.8f + 0.5f * i, 5.32f, 10f), typeof(UISprite)));
		}

		// Pause at the top right (~ (600, 1100) on screen); off until a run is on (GameController switches it).
		GameObject pause = GUIButton(ui, "PauseButton", new Vector3(2.8f, 5.32f, 10f), new Vector3(1f, 1f, 1f), "PressPause");
		// x 2.8 and y 5.32 give (600, 1100) on the 640 x 1136 screen.
		pause.GetComponent<BoxCollider>().enabled = false;

		Set(GameUIComponent, "m_ItemCount", itemCount);
		Set(GameUIComponent, "m_PlayerLifes", lifes);
		Set(GameUIComponent, "m_PauseButtonCollider", pause.GetComponent<BoxCollider>());
	}

	/// <summary>An ex2D button on the UI layer: a box the GUI camera's ray hits, calling GameUI's method.</summary>
	static GameObject GUIButton(GameObject parent, string name, Vector3 localPosition, Vector3 size, string method)
	{
		GameObject go = Child(parent, name, localPosition, typeof(BoxCollider), typeof(EX2D_Button));
		go.layer = UILayer;
		go.GetComponent<BoxCollider>().size = size;
		EX2D_Button button = go.GetComponent<EX2D_Button>();
		// Clicks call the method on GameUI's object.
		button.CallBackClass = GameUIComponent.gameObject;
		button.MethodToInvoke = method;
		return go;
	}

	//===================================================================================
	// Pieces
	//===================================================================================

	static SpriteRenderer SpriteOn(GameObject go, string spriteName, float width, float height)
	{
		// A GameObject takes one SpriteRenderer, so one already there is reused.
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		if (renderer == null)
		{
			renderer = go.AddComponent<SpriteRenderer>();
		}
		renderer.sprite = Blank(spriteName, width, height);
		return renderer;
	}

	static SpriteRenderer SpriteChild(GameObject parent, string name, Vector3 localPosition, float width, float height)
	{
		return SpriteOn(Child(parent, name, localPosition), name, width, height);
	}

	static ParticleSystem Effect(GameObject parent, string name, Vector3 localPosition)
	{
		return Child(parent, name, localPosition, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
	}

	static void Circle(GameObject go, float radius)
	{
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		// Every collider built here is a trigger.
		circle.isTrigger = true;
	}

	static void Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = true;
	}

	static List<Sprite> Blanks(string prefix, int count, float width, float height)
	{
		var sprites = new List<Sprite>();
		for (int i = 0; i < count; i++)
		{
			// Names run from prefix + 0 to prefix + (count - 1), e.g. Comment_0 to Comment_2.
			sprites.Add(Blank(prefix + i, width, height));
		}
		return sprites;
	}
}
