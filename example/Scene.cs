// The host's scene: the managers, the NGUI screens and their cross references, as the editor's scene and prefabs held them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	// The NGUI objects' layer: NGUI's event camera looks at it only (the in-game buttons are on "UI", 5).
	public const int NGUILayer = 8;

	public static GameObject AppObject;
	public static GameObject SoundRoot;
	public static GameObject GameControllerObject;
	public static GameObject UIRootObject;
	public static Camera NGUICamera;

	// The screens, built by BuildScreens and handed to UIManager by Wire.
	static UIMenu s_Menu;
	static UISetting s_Setting;
	static UIResult s_Result;
	static UIPauseMenu s_PauseMenu;
	static UIRobby s_Robby;
	static UISNS s_SNS;
	static UIHowTo s_HowTo;
	static UIRecommendApp s_RecommendApp;
	static UIAlertName s_NameAlert;
	static UIGooglePlus s_GooglePlus;
	static UIRanking s_Ranking;
	static UIRegisterRanking s_RegisterRanking;
	static UIChangeNinja s_ChangeNinja;
	static UISprite s_Fade;
	static GameObject s_NinjaList;
	static GameObject s_LockPrefab;

	// NinjaManager's list objects, in its order (NinjaInfo.ObjectName).
	static readonly string[] NinjaNames = { "Ninja", "FatNinja", "StickNinja", "NinjaGirl", "SamuraiNinja", "ClearNinja" };

	public static void Build()
	{
		Host.BeginLoad();
		BuildApp();
		BuildGame();
		BuildScreens();
		Wire();
		Host.EndLoad();
	}

	/// <summary>The managers. Creation order is Awake/Start order: the sound list is loaded (SoundManager.Start) before
	/// the app's Start opens the menu and plays its music; the save data is loaded (ApplicationManager) before the game
	/// controller reads it.</summary>
	public static void BuildApp()
	{
		SoundRoot = Child(null, "Sound", typeof(SoundManager));
		SoundManager sound = SoundRoot.GetComponent<SoundManager>();
		Set(sound, "m_SoundList", Resources.Load<SoundList>("SoundList"));
		foreach (string source in new[] { "BGM00Source", "BGM01Source", "BGM02Source", "BGM03Source", "SESource" })
		{
			// SoundObject.Init instantiates these for each sound it plays.
			Set(sound, "m_" + source, Prefab(Child(null, source, typeof(AudioSource))));
		}

		AppObject = Child(null, "App", typeof(ApplicationManager), typeof(UIManager), typeof(RankingController),
			typeof(NinjaUtil), typeof(SoundPlayer), typeof(RewardManager), typeof(NinjaManager));
		// The Google Play games plug-in answers this object by its name.
		Child(null, "GooglePlayGameService", typeof(GooglePlayGameService));

		GameControllerObject = Child(null, "GameController", typeof(GameController));
	}

	/// <summary>The NGUI screens under the UI root, each inactive until its script opens it.</summary>
	public static void BuildScreens()
	{
		GameObject common = Child(null, "Common");
		UIRootObject = Child(common, "UI Root (2D) Portrait", typeof(UIRoot));
		UIRootObject.layer = NGUILayer;

		// NGUI's camera: it turns touches into OnPress/OnDrag/OnClick on the NGUI colliders under them.
		GameObject cameraObject = Child(UIRootObject, "Camera", new Vector3(0, 0, -500), typeof(Camera), typeof(UICamera));
		NGUICamera = cameraObject.GetComponent<Camera>();
		NGUICamera.orthographic = true;
		NGUICamera.orthographicSize = 1f;
		cameraObject.GetComponent<UICamera>().eventReceiverMask = 1 << NGUILayer;

		s_Menu = BuildMenu();
		s_Setting = BuildSetting();
		s_Result = BuildResult();
		s_PauseMenu = BuildPauseMenu();
		s_Robby = BuildRobby();
		s_SNS = BuildSNS();
		s_HowTo = BuildHowTo();
		s_RecommendApp = BuildRecommendApp();
		s_GooglePlus = BuildGooglePlus();
		s_Ranking = BuildRanking();
		s_RegisterRanking = BuildRegisterRanking();
		s_NameAlert = BuildNameAlert();
		s_ChangeNinja = BuildChangeNinja();

		// The full-screen black sprite over everything; its alpha is the fade.
		s_Fade = Child(UIRootObject, "Fade", typeof(UISprite)).GetComponent<UISprite>();
		s_Fade.spriteName = "black";
		s_Fade.color = new Color(0f, 0f, 0f, 0f);

		// As NGUI's UIRoot scales it: the screen's height is 2 world units, one local unit a pixel. Scaled once its
		// children are in place (parenting keeps world scale, so children added under the scaled root would not be 1).
		UIRootObject.transform.localScale = Vector3.one * (2f / 1136f);
	}

	/// <summary>The references between the parts, as the inspector holds them.</summary>
	public static void Wire()
	{
		ApplicationManager app = AppObject.GetComponent<ApplicationManager>();
		UIManager ui = AppObject.GetComponent<UIManager>();
		GameController game = GameControllerObject.GetComponent<GameController>();
		Set(app, "m_UI", ui);
		Set(app, "m_GameControl", game);
		Set(app, "m_Sound", SoundRoot.GetComponent<SoundManager>());
		Set(app, "m_Ranking", AppObject.GetComponent<RankingController>());

		game.UICamera = GameUIComponent;
		game.TutorialCamera = TutorialCamera;
		game.GameCamera = GameCamera;
		game.GameRootObject = GameRoot;

		Set(ui, "m_Menu", s_Menu);
		Set(ui, "m_Ranking", s_Ranking);
		Set(ui, "m_RegisterRanking", s_RegisterRanking);
		Set(ui, "m_SNSMenu", s_SNS);
		Set(ui, "m_HowTo", s_HowTo);
		Set(ui, "m_Setting", s_Setting);
		Set(ui, "m_Result", s_Result);
		Set(ui, "m_Robby", s_Robby);
		Set(ui, "m_RecommendApp", s_RecommendApp);
		Set(ui, "m_NameAlert", s_NameAlert);
		Set(ui, "m_GooglePlus", s_GooglePlus);
		Set(ui, "m_PauseMenu", s_PauseMenu);
		Set(ui, "m_ChangeNinja", s_ChangeNinja);
		Set(ui, "m_Fade", s_Fade);

		NinjaManager ninjas = AppObject.GetComponent<NinjaManager>();
		Set(ninjas, "m_ListObjectParent", s_NinjaList);
		Set(ninjas, "m_LockPrefab", s_LockPrefab);
		List<RuntimeAnimatorController> animators = new List<RuntimeAnimatorController>();
		foreach (string name in NinjaNames)
		{
			animators.Add(new RuntimeAnimatorController { name = name });
		}
		Set(ninjas, "m_NinjaAnimatorList", animators);
	}

	//===================================================================================
	// Pieces
	//===================================================================================

	/// <summary>A screen: an inactive object under the UI root with its controller.</summary>
	static T NewScreen<T>(string name) where T : Component
	{
		GameObject go = Child(UIRootObject, name, typeof(T));
		go.SetActive(false);
		return go.GetComponent<T>();
	}

	/// <summary>An NGUI button that sends function to target on a click (UIButtonMessage).</summary>
	static GameObject Button(GameObject parent, string name, GameObject target, string function)
	{
		GameObject go = Child(parent, name, typeof(UIButtonMessage));
		UIButtonMessage message = go.GetComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	static UILabel NguiLabel(GameObject parent, string name, string text = "")
	{
		UILabel label = Child(parent, name, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite NguiSprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Child(parent, name, typeof(UISprite)).GetComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>The pulsing "unlockable" mark: a hidden sprite with its TweenScale off until a script shows it.</summary>
	static TweenScale PulsingMark(GameObject parent)
	{
		UISprite sprite = NguiSprite(parent, "Sprite (Unlockable)", "icon_unlockable");
		sprite.enabled = false;
		TweenScale tween = sprite.gameObject.AddComponent<TweenScale>();
		tween.to = Vector3.one * 1.2f;
		tween.enabled = false;
		return tween;
	}

	/// <summary>The "unlockable ninja" mark: a root whose children pulse (TweenScale) while a ninja can be unlocked.</summary>
	static void UnlockMark(GameObject parent, object owner, string rootField)
	{
		GameObject root = Child(parent, "Unlock Mark");
		TweenScale tween = PulsingMark(root);
		Set(owner, rootField, root);
		Set(owner, "m_UnlockNinjaTweens", new List<UITweener> { tween });
		Set(owner, "m_UnlockNinjaSprites", new List<UISprite> { tween.GetComponent<UISprite>() });
	}

	//===================================================================================
	// Screens
	//===================================================================================

	/// <summary>The title menu: five panels in a carousel (m_Panels[2] is the title, in the middle), arrows, a swipe area.</summary>
	static UIMenu BuildMenu()
	{
		UIMenu menu = NewScreen<UIMenu>("Menu");
		GameObject go = menu.gameObject;
		GameObject panels = Child(go, "Panels");
		Set(menu, "m_PanelGroup", panels);

		GameObject apps = Child(panels, "Panel Apps");
		NguiSprite(apps, "Heading", "menu_apps");
		Button(apps, "Button Recommend", go, "OnPushRecommend");
		Button(apps, "Button Market", go, "OnPushMarket");

		GameObject ranking = Child(panels, "Panel Ranking");
		NguiSprite(ranking, "Heading", "menu_ranking");
		Button(ranking, "Button Ranking", go, "OnPushRanking");
		Button(ranking, "Button Achievement", go, "OnPushAchievement");

		GameObject title = Child(panels, "Panel Title");
		Set(menu, "m_TitleChara", NguiSprite(title, "Title Chara", ""));
		Button(title, "Button Start", go, "OnPushGameStart");
		GameObject change = Button(title, "Button ChangeNinja", go, "OnPushChangeNinja");
		UnlockMark(change, menu, "m_UnlockNinjaRootObject");

		GameObject share = Child(panels, "Panel Share");
		NguiSprite(share, "Heading", "menu_share");
		Button(share, "Button SNS", go, "OnPushSNS");

		GameObject help = Child(panels, "Panel Help");
		NguiSprite(help, "Heading", "menu_help");
		Button(help, "Button HowTo", go, "OnPushHowTo");
		Button(help, "Button Setting", go, "OnPushSetting");

		Set(menu, "m_Panels", new[] { apps.transform, ranking.transform, title.transform, share.transform, help.transform });

		Button(go, "Button Right", go, "OnPushMoveRightPanel");
		Button(go, "Button Left", go, "OnPushMoveLeftPanel");

		// The swipe: NGUI sends OnPress/OnDrag to the touched collider (behind the buttons), which hands them to the panel.
		DraggablePanel drag = go.AddComponent<DraggablePanel>();
		Set(drag, "m_GridPanel", panels);
		GameObject area = Child(go, "Swipe Area", new Vector3(0, 0, 10), typeof(DraggablePanelContents), typeof(BoxCollider));
		area.GetComponent<DraggablePanelContents>().m_DraggablePanel = drag;
		area.GetComponent<BoxCollider>().size = new Vector3(640, 1136, 1);
		return menu;
	}

	static UISetting BuildSetting()
	{
		UISetting setting = NewScreen<UISetting>("Setting");
		GameObject go = setting.gameObject;
		foreach (string kind in new[] { "BGM", "SE" })
		{
			GameObject button = Button(go, "Button " + kind, go, "OnPush" + kind);
			GameObject knob = Child(button, "Switch");
			Set(setting, "m_Switch" + kind, knob);
			Set(setting, "m_Switch" + kind + "_On", NguiSprite(knob, "On", "switch_on"));
			Set(setting, "m_Switch" + kind + "_Off", NguiSprite(knob, "Off", "switch_off"));
		}
		Button(go, "Button Back", go, "OnPushBack");
		return setting;
	}

	static UIResult BuildResult()
	{
		UIResult result = NewScreen<UIResult>("Result");
		GameObject go = result.gameObject;
		Set(result, "m_Score", NguiLabel(go, "Score"));
		Set(result, "m_HighScore", NguiLabel(go, "HighScore"));
		UISprite record = NguiSprite(go, "NewRecord", "new_record");
		record.enabled = false;
		Set(result, "m_NewRecord", record);
		Set(result, "m_ItemCount", NguiLabel(go, "ItemCount"));
		UnlockMark(go, result, "m_UnlockNinjaRootObject");
		Button(go, "Button Title", go, "OnPushTitle");
		Button(go, "Button Restart", go, "OnPushRestart");

		// The recommended apps' icons, fetched from the ads server.
		GameObject ads = Child(go, "Ads", new Vector3(0, -400, 0), typeof(UIResultAds));
		Child(ads, "Sprite (BackGround)", typeof(UISprite)).transform.localScale = new Vector3(600, 160, 1);
		Set(ads.GetComponent<UIResultAds>(), "m_IconSize", new Vector2(120, 120));
		GameObject icon = new GameObject("AdsIcon");
		icon.layer = NGUILayer;
		icon.AddComponent<UITexture>();
		icon.AddComponent<TweenScale>();
		icon.AddComponent<BoxCollider>();
		icon.AddComponent<UIButtonMessage>().functionName = "OnButtonPressed";
		Child(icon, "Title", new Vector3(0, -70, 0), typeof(TextMesh));
		Set(ads.GetComponent<UIResultAds>(), "m_LinkButtonPrefab", Prefab(icon));
		return result;
	}

	static UIPauseMenu BuildPauseMenu()
	{
		UIPauseMenu pause = NewScreen<UIPauseMenu>("PauseMenu");
		GameObject go = pause.gameObject;
		Set(pause, "m_ItemCount", NguiLabel(go, "ItemCount"));

		// UIPauseMenu.Awake points these buttons (found by their paths) at itself; Title and Restart are not in its list.
		GameObject buttons = Child(go, "Panel Button");
		Button(buttons, "Button Robby", null, "");
		Button(buttons, "Button Retry", null, "");
		Button(buttons, "HowTo", null, "");
		Button(buttons, "RecommendApplication", null, "");
		Button(buttons, "Button Title", go, "OnPushTitle");
		Button(buttons, "Button Restart", go, "OnPushRestart");
		Button(Child(go, "Panel Front"), "Button Close", null, "");

		// The interstitial ad: one app at a time, browsed with next/previous.
		GameObject ads = Child(go, "Ads", new Vector3(0, -300, 0), typeof(UIPanel), typeof(UIPauseAds));
		Child(ads, "Sprite (BackGround)", typeof(UISprite));
		GameObject ad = Button(ads, "AdSprite", ads, "OnAdButtonPressed");
		ad.AddComponent<UITexture>();
		ad.AddComponent<BoxCollider>();
		Child(ads, "Text", typeof(TextMesh));
		Button(ads, "Button Next", ads, "OnPushNext");
		Button(ads, "Button Prev", ads, "OnPushPrev");
		return pause;
	}

	static UIRobby BuildRobby()
	{
		UIRobby robby = NewScreen<UIRobby>("Robby");
		GameObject go = robby.gameObject;
		Set(robby, "m_ButtonLocator", Child(go, "Stages", typeof(UIGrid)));
		Button(go, "Button Start", go, "OnPushGameStart");
		Button(go, "Button Back", go, "OnPushBack");
		return robby;
	}

	static UISNS BuildSNS()
	{
		UISNS sns = NewScreen<UISNS>("SNS");
		GameObject go = sns.gameObject;
		GameObject buttons = Child(go, "Buttons", typeof(UIGrid));
		buttons.GetComponent<UIGrid>().cellWidth = 120;
		Set(sns, "m_UIGrid", buttons.GetComponent<UIGrid>());
		Button(buttons, "Button Twitter", go, "OnPushTwitter");
		Button(buttons, "Button Facebook", go, "OnPushFacebook");
		Set(sns, "m_LineButton", Button(buttons, "Button Line", go, "OnPushLine"));
		Set(sns, "m_WhatsAppButton", Button(buttons, "Button WhatsApp", go, "OnPushWhatsApp"));
		Button(buttons, "Button GooglePlus", go, "OnPushGooglePlus");
		Button(go, "Button Close", go, "Close");
		return sns;
	}

	/// <summary>How to play: pages made from a prefab (a sprite from the help atlas and a close button), page marks.</summary>
	static UIHowTo BuildHowTo()
	{
		const int pages = 4;
		UIHowTo howTo = NewScreen<UIHowTo>("HowTo");
		GameObject go = howTo.gameObject;
		GameObject group = Child(go, "Pages");
		Set(howTo, "m_PanelGroup", group);
		Set(howTo, "m_MaxPanelNum", pages);
		UIGrid icons = Child(go, "Page Icons", new Vector3(-60, -400, 0), typeof(UIGrid)).GetComponent<UIGrid>();
		icons.cellWidth = 40;
		Set(howTo, "m_IndexGroup", icons);
		Button(go, "Button Next", go, "OnPushNextHowTo");
		Button(go, "Button Prev", go, "OnPushPrevHowTo");

		// UIHowTo asks the page sprite's atlas for its sprite (and does not use the answer): an empty atlas will do.
		UIAtlas atlas = Prefab(new GameObject("Atlas Help")).AddComponent<UIAtlas>();

		GameObject panel = new GameObject("HowToPanel");
		panel.layer = NGUILayer;
		panel.AddComponent<UIPanel>();
		NguiSprite(panel, "Sprite", "").atlas = atlas;
		// Its target is set by whoever opens the pages (UIHowTo.SetCloseButtonCallbackTarget).
		Button(panel, "Button Close", null, "OnPushCloseHowTo");
		Set(howTo, "m_HowToPanel_Prefab_Landscape", Prefab(panel));

		GameObject icon = new GameObject("PageIcon");
		icon.layer = NGUILayer;
		icon.AddComponent(typeof(UIHowTo).Assembly.GetType("PageIcon"));
		NguiSprite(icon, "Sprite (icon_nowpage)", "icon_nowpage").gameObject.SetActive(false);
		NguiSprite(icon, "Sprite (icon_page)", "icon_page");
		Set(howTo, "m_PageIcon_Prefab_Landscape", Prefab(icon));
		return howTo;
	}

	static UIRecommendApp BuildRecommendApp()
	{
		UIRecommendApp recommend = NewScreen<UIRecommendApp>("RecommendApp");
		// Its target and function are set by whoever opens it (SetCloseButtonEvent).
		GameObject close = Button(recommend.gameObject, "Button Close", null, "");
		Set(recommend, "m_CloseButtonMessage", close.GetComponent<UIButtonMessage>());
		return recommend;
	}

	static UIGooglePlus BuildGooglePlus()
	{
		UIGooglePlus plus = NewScreen<UIGooglePlus>("GooglePlus");
		GameObject go = plus.gameObject;
		Set(plus, "m_SignInButton", Button(go, "Button SignIn", go, "OnPushSignIn"));
		Set(plus, "m_ShareButton", Button(go, "Button Share", go, "OnPushShare"));
		Set(plus, "m_SignOutButton", Button(go, "Button SignOut", go, "OnPushSignOut"));
		Set(plus, "m_DisconnectButton", Button(go, "Button Disconnect", go, "OnPushDisconnect"));
		Button(go, "Button Close", go, "OnPushClose");
		return plus;
	}

	static UIRanking BuildRanking()
	{
		UIRanking ranking = NewScreen<UIRanking>("Ranking");
		Button(ranking.gameObject, "Button Back", ranking.gameObject, "OnPushBack");
		return ranking;
	}

	/// <summary>The ranking name: an input and OK/Cancel buttons; SetMode places it in the ranking or the result screen.</summary>
	static UIRegisterRanking BuildRegisterRanking()
	{
		UIRegisterRanking register = NewScreen<UIRegisterRanking>("RegisterRanking");
		GameObject go = register.gameObject;
		Set(register, "m_Background", NguiSprite(go, "Background", "window").gameObject);
		UIInput input = Child(go, "Input", typeof(UIInput), typeof(BoxCollider)).GetComponent<UIInput>();
		input.label = NguiLabel(input.gameObject, "Label");
		Set(register, "m_UIInput", input);
		Set(Get(register, "m_RankingPanelMode"), "position", new Vector3(0, 200, 0));
		Set(register, "m_ButtonOK", Button(go, "Button OK", go, "OnPushOKButton"));
		Set(register, "m_ButtonCancel", Button(go, "Button Cancel", go, "OnPushCancelButton"));
		Set(register, "m_ButtonOKCenter", Button(go, "Button OK Center", go, "OnPushOKButton"));
		return register;
	}

	static UIAlertName BuildNameAlert()
	{
		UIAlertName alert = NewScreen<UIAlertName>("NameAlert");
		Button(alert.gameObject, "Button OK", alert.gameObject, "OnPushNameAlertOKButton");
		return alert;
	}

	/// <summary>The ninja list: ChangeNinja/Scroll View/List/&lt;ninja&gt;/Button Unlock (UIUnlockNinja reaches the screen
	/// as the button's 4th ancestor). Each ninja object (named as NinjaInfo.ObjectName) has an Animator, a collider, a
	/// drag of the scroll view, UISelectNinja, its picture "Sprite(Chara)" and the unlock button; NinjaManager adds the
	/// "Lock" (from the lock prefab) to each.</summary>
	static UIChangeNinja BuildChangeNinja()
	{
		UIChangeNinja change = NewScreen<UIChangeNinja>("ChangeNinja");
		GameObject go = change.gameObject;
		Set(change, "m_ItemCount", NguiLabel(go, "ItemCount"));
		Button(go, "Button Back", go, "OnPushBack");

		GameObject view = Child(go, "Scroll View", typeof(UIScrollView));
		s_NinjaList = Child(view, "List", new Vector3(0, 400, 0), typeof(UIGrid));
		s_NinjaList.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		s_NinjaList.GetComponent<UIGrid>().cellHeight = 160;
		foreach (string name in NinjaNames)
		{
			GameObject ninja = Button(s_NinjaList, name, go, "OnPushNinja");
			ninja.AddComponent<UnlockClip>();
			ninja.AddComponent<UIDragScrollView>().scrollView = view.GetComponent<UIScrollView>();
			ninja.AddComponent<UISelectNinja>();
			// the unlock clip: the list's buttons and scrolling are off while it plays
			Animator clip = ninja.AddComponent<Animator>();
			clip.AddClipEvent("START", 0f, "DisableButton");
			clip.AddClipEvent("START", 1f, "OnUnlockClipEnd");
			clip.AddClipEvent("START", 1f, "EnableButton");
			ninja.AddComponent<BoxCollider>().size = new Vector3(200, 300, 1);
			NguiSprite(ninja, "Sprite(Chara)", "Chara_" + name);
			if (name == "Ninja")
			{
				continue; // the first ninja is never locked: no unlock button
			}

			GameObject unlock = Child(ninja, "Button Unlock", new Vector3(0, -120, 0),
				typeof(UIUnlockNinja), typeof(UIButton), typeof(UIPlaySound), typeof(UIButtonScale));
			UIUnlockNinja script = unlock.GetComponent<UIUnlockNinja>();
			unlock.GetComponent<UIButton>().onClick.Add(new EventDelegate(script, "UnlockNinja"));
			unlock.GetComponent<UIPlaySound>().enabled = false;
			unlock.GetComponent<UIButtonScale>().enabled = false;
			TweenScale tween = PulsingMark(unlock);
			Set(script, "m_UnlockableSprites", new List<UISprite> { tween.GetComponent<UISprite>() });
			Set(script, "m_UnlockableTweens", new List<UITweener> { tween });
		}

		GameObject lockObject = new GameObject("Lock");
		lockObject.layer = NGUILayer;
		lockObject.AddComponent<UISprite>().spriteName = "icon_lock";
		NguiLabel(lockObject, "ScorePoint");
		s_LockPrefab = Prefab(lockObject);
		return change;
	}
}

/// <summary>What the ninja list object's unlock clip (Animator trigger "START") animates, as the real clip's keys
/// would: the lock goes away and the ninja's picture shows.</summary>
public class UnlockClip : MonoBehaviour
{
	void OnUnlockClipEnd()
	{
		Transform lockObject = transform.Find("Lock");
		if (lockObject != null)
		{
			lockObject.gameObject.SetActive(false);
		}
		transform.Find("Sprite(Chara)").gameObject.SetActive(true);
	}
}
