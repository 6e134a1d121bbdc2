/*
 * Builds in code the scene and prefabs the game would get from a Unity scene load: inactive root
 * objects carrying the game's scripts, with their inspector fields wired by hand, plus template
 * objects that act as prefabs. Load first makes every template under one root that is never
 * activated. It then builds the UI root, the board engine, the views, the banners, the message
 * window and the managers, and activates their roots last, so each script wakes with its fields
 * already set. Templates are shared through a name-keyed dictionary: FillPrefabs gives each empty
 * GameObject field the template with the same name, or creates a blank one when none exists.
 * Because of that, the order of the build calls decides which components a blank template carries.
 * Later builders also look up objects made by earlier ones by name or path, so the call order in
 * Load matters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The game's scene and prefabs, which Unity loads from its own files: the objects the scripts find by name, the
// scripts on them, their inspector fields, and the prefabs the scripts instantiate (blank art). Load() builds it all
// inactive, then wakes it, as a scene load does; the host then runs the frame loop.
public static class GameScene
{
	/// <summary>
	/// Root of every template. Obj leaves it inactive and nothing here activates it, so scripts on
	/// the templates never run Awake or Start.
	/// </summary>
	static GameObject prefabs;
	/// <summary>
	/// Maps a template name to its object. Prefab writes entries and Template and FillPrefabs read
	/// them, so a script field meets its template only through this key.
	/// </summary>
	static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

	public static void Load()
	{
		// Emptied so that a repeated Load registers fresh templates instead of handing out those
		// of the earlier build. Objects from that earlier build are not removed here.
		templates.Clear();
		prefabs = Obj(null, "Prefabs");	// prefabs are assets: their templates sit under this root, which stays inactive
		// Templates come first. Every later FillPrefabs or Template call looks them up by name,
		// and a lookup that missed would create a blank template in place of the real one.
		BuildPrefabs();

		// Being a root, UIRoot stays inactive with everything built under it until the activation
		// loop below.
		GameObject uiRoot = Obj(null, "UIRoot", typeof(UIRoot), typeof(MyUIRoot));
		Obj(uiRoot, "Camera", typeof(Camera));
		// Follows BuildPrefabs because the engine's prefab fields are filled from the board
		// templates made there.
		GameObject engine = BuildGameEngine();
		// UIManager.views[n] is the object of view n (see UIManager.VIEW_TYPE)
		UIManager ui = uiRoot.AddComponent<UIManager>();
		// Fourteen slots. The builders below fill 1, 2, 4, 5, 6, 9, 10, 11 and 13; the remaining
		// slots stay null.
		ui.views = new GameObject[14];
		ui.views[13] = BuildSplashView(uiRoot);
		ui.views[1] = BuildMainView(uiRoot);
		ui.views[2] = BuildGameView(uiRoot);
		// Writes its views straight into this array by index, next to the three assigned above.
		BuildOtherViews(uiRoot, ui.views);
		// The bottom banner is returned so that its script can be added only after activation.
		GameObject bottomBanner = BuildBanners(uiRoot);
		BuildMessageWindow(uiRoot);
		// Takes the main view because LimitTimeProductManager is wired to an offer button found by
		// path inside it, so this call must come after BuildMainView.
		GameObject managers = BuildManagers(ui.views[1]);

		// The prefabs root is left out. Activating these three roots wakes their scripts with
		// every field already assigned, while the templates stay asleep.
		foreach (GameObject root in new GameObject[] { uiRoot, engine, managers })
			root.SetActive(true);

		// its Start marks its boosters, which must have started first (Unity's script execution order)
		GameBottomBannerView bottom = bottomBanner.AddComponent<GameBottomBannerView>();
		// The banner is active by now, so GetComponentsInChildren, which skips inactive objects by
		// default, finds all five booster scripts in hierarchy order, Booster1 to Booster5.
		bottom.boosterScripts = bottomBanner.GetComponentsInChildren<KingBoosterItemScript>();
		// Resolves to the template BuildPrefabs registered under this name, not to a new blank
		// one.
		bottom.boosterBulletPrefab = Template("boosterBulletPrefab");

	}

	// an object under a parent (a root when null), carrying the given components; roots stay inactive until Load ends
	static GameObject Obj(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// A root is deactivated before any component is added, so the components' Awake waits for
		// activation. A child keeps its own active flag and follows its root.
		if (parent == null)
			go.SetActive(false);
		else
			go.transform.SetParent(parent.transform, false);
		// Components are added in argument order.
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Adds T first and then the extra types, and returns the T. Callers get the script they
	/// configure while the object also carries, for example, a UILabel beside it.
	/// </summary>
	static T Add<T>(GameObject parent, string name, params Type[] more) where T : Component
	{
		GameObject go = Obj(parent, name, typeof(T));
		foreach (Type t in more)
			go.AddComponent(t);
		return go.GetComponent<T>();
	}

	static UILabel Label(GameObject parent, string name) { return Add<UILabel>(parent, name); }
	static UISprite Sprite(GameObject parent, string name) { return Add<UISprite>(parent, name); }
	/// <summary>
	/// Sets the picture name at build time, for example "Star" for the star sprites.
	/// </summary>
	static UISprite Sprite(GameObject parent, string name, string picture) { UISprite s = Sprite(parent, name); s.spriteName = picture; return s; }

	// a button: a sprite carrying its click script(s)
	static GameObject Button(GameObject parent, string name, params Type[] scripts)
	{
		// Every button gets a UISprite before its scripts.
		GameObject go = Obj(parent, name, typeof(UISprite));
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	// named children: labels where the name says so, sprites otherwise
	static GameObject Kids(GameObject go, params string[] names)
	{
		foreach (string n in names) {
			// The test is case-sensitive. "PlayerName-Label", "AmtLabel" and "day-Label" become
			// labels, while "keyBg", "s" and "Sprite (powerLight1)" become sprites. The three
			// exact names are the only labels without "label" in them.
			if (n.Contains("Label") || n.Contains("label") || n == "message" || n == "bonusAmount" || n == "buttonText")
				Label(go, n);
			else
				Sprite(go, n);
		}
		// Returns the parent so that calls can chain, as in Sprite(Kids(...), ...).
		return go;
	}

	static void At(GameObject go, float x, float y)
	{
		// Changes only x and y; the object keeps its current z.
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
	}

	// ---------------------------------------------------------------- prefabs

	static GameObject Prefab(string name, params Type[] components)
	{
		// Each template is created as a child of the inactive prefabs root.
		GameObject go = Obj(prefabs, name, components);
		// A second call with the same name replaces this entry, leaving the earlier object under
		// the root with no key.
		templates[name] = go;
		return go;
	}

	// the template a prefab field names; a blank one when no script looks into it
	static GameObject Template(string field)
	{
		GameObject go;
		// On a miss this creates a template with no components and registers it. A later
		// FillPrefabs call for the same name then gets this bare template, even when that call
		// passes blank components.
		return templates.TryGetValue(field, out go) ? go : Prefab(field);
	}

	// every prefab field of a script still empty gets the template of its name; a blank one carries the given
	// components (effects: DestroyMe2S, so that they go as the real effects do)
	static void FillPrefabs(Component c, params Type[] blank)
	{
		// GetFields() without binding flags returns only public fields, so non-public fields are
		// never filled. Because GetValue returns an object, the null test is a plain reference
		// check. A field already set by the builder is left alone.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null)
				f.SetValue(c, templates.ContainsKey(f.Name) ? templates[f.Name] : Prefab(f.Name, blank));
	}

	/// <summary>
	/// Runs before every other builder. The GameCube fill at the end needs every board template
	/// registered by then, or the missing ones become blanks.
	/// </summary>
	static void BuildPrefabs()
	{
		// the board: cubes, power cubes, bullets and effects that scripts look into
		GameObject cube = Prefab("cubePrefab", typeof(GameCube));
		Kids(cube, "Background");
		// The power cube template carries four light sprites as children.
		Kids(Prefab("cubePowerPrefab", typeof(UISprite), typeof(CubePowerScript)), "powerLight1", "powerLight2", "powerLight3", "powerLight4");
		Kids(Prefab("cubePowerPiecePrefab", typeof(CubePowerPieceScript)), "CubePowerPiece");
		Kids(Prefab("cubeIcePowerPiecePrefab", typeof(CubeIcePowerPieceScript), typeof(CubePowerPieceScript)), "CubePowerPiece");
		// The king piece also carries the ice piece script and four child sprites.
		Kids(Prefab("kingCubePowerPiecePrefab", typeof(KingCubePowerPieceScript), typeof(CubeIcePowerPieceScript)), "CubePowerPiece", "CubePowerPiece1", "CubePowerPiece2", "CubePowerPiece3");
		Prefab("cubePowerGenBulletPrefab", typeof(UISprite), typeof(CubePowerGenBulletScript));
		Prefab("cubeBackgroundPrefab", typeof(UISprite));
		Prefab("cubeFramePrefab", typeof(UISprite), typeof(GameCubeBackgroundFrame));
		Prefab("volutionInPrefab", typeof(UISprite), typeof(CubeVolutionObj));
		// The only difference from volutionInPrefab is this flag set to false; the in-template
		// keeps the script's default.
		Prefab("volutionOutPrefab", typeof(UISprite), typeof(CubeVolutionObj)).GetComponent<CubeVolutionObj>().volutionInFlag = false;
		Prefab("volutionCirclePrefab", typeof(UISprite));
		Prefab("cubeTestPrefab", typeof(CubeTestScript));
		Prefab("victorySpritePrefab", typeof(UISprite), typeof(SpriteUpInDownOut1));
		Prefab("gameTextPrefab", typeof(UILabel), typeof(LabelUpInDownOut));
		Prefab("splashBulletPrefab", typeof(UISprite), typeof(SplashBulletScript));
		Prefab("gatherGeneralBulletPrefab", typeof(UISprite), typeof(GatherGeneralBulletScript));
		// Kids turns "s" into a sprite child.
		Kids(Prefab("gatherGeneralSpriteBulletPrefab", typeof(GatherGeneralSpriteBulletScript)), "s");
		Kids(Prefab("gatherCandyBulletPrefab", typeof(UISprite), typeof(GatherCandyBulletScript)), "s");
		Prefab("propBulletPrefab", typeof(UISprite), typeof(PropBulletScript), typeof(RotateMyself));
		Prefab("pumpkinBulletPrefab", typeof(UISprite), typeof(PumpkinBulletScript));
		Prefab("ballBulletPrefab", typeof(UISprite), typeof(BallBulletScript));
		Prefab("eggyBulletPrefab", typeof(UISprite), typeof(EggyBulletScript));
		Prefab("piggyBulletPrefab", typeof(UISprite), typeof(PiggyBulletScript));
		Prefab("mudBulletPrefab", typeof(UISprite), typeof(MudBulletScript));
		Prefab("honeyBulletPrefab", typeof(UISprite), typeof(HoneyBulletScript));
		Prefab("spreadIceBulletPrefab", typeof(UISprite), typeof(SpreadIceBulletScript));
		Prefab("superPowerPiecePrefab", typeof(UISprite), typeof(SuperPowerScript));
		Prefab("magicPowerPiecePrefab", typeof(UISprite), typeof(KingBoosterPowerPieceScript));
		Prefab("prop3BulletPrefab", typeof(UISprite), typeof(Props3PowerScript1));
		Prefab("boost3BulletPrefab", typeof(UISprite), typeof(Boost3BulletScript));
		// A single trail template is shared by three bullet scripts. It is set by hand because
		// FillPrefabs never runs on those bullet templates.
		GameObject trail = Prefab("trailPrefab", typeof(TrailRenderer));
		templates["splashBulletPrefab"].GetComponent<SplashBulletScript>().trailPrefab = trail;
		templates["gatherGeneralBulletPrefab"].GetComponent<GatherGeneralBulletScript>().trailPrefab = trail;
		templates["prop3BulletPrefab"].GetComponent<Props3PowerScript1>().trailPrefab = trail;
		Prefab("booster2Prefab", typeof(UISprite), typeof(Props3Script));
		Prefab("booster4Prefab", typeof(UISprite), typeof(Props4Script));
		Prefab("starScaleInPrefab", typeof(UISprite), typeof(StarScaleInEffect));
		Prefab("starScaleOutPrefab", typeof(UISprite), typeof(StarScaleOutEffect));
		Prefab("whiteSquareScaleOutPrefab", typeof(UISprite), typeof(WhiteSquareScaleOut));
		Prefab("superPowerLightPrefab", typeof(UISprite), typeof(SuperPowerLightScript));
		// the cube's own prefabs
		Prefab("DestroyingEffectPrefab", typeof(UISprite));
		Prefab("EggBulletPrefab", typeof(UISprite), typeof(EggBulletScript));
		Prefab("FruitChainPrefab", typeof(UISprite));
		Kids(Prefab("GatherBulletPrefab", typeof(GatherBullet)), "s");
		Prefab("TrappedPrefab", typeof(UIFilledSprite));
		Prefab("TrappedLabelPrefab", typeof(UILabel));
		Prefab("bombCounterLabelPrefab", typeof(UILabel));
		// Names such as "Sprite (powerLight1)" contain no "Label", so Kids makes them sprites.
		Kids(Prefab("bombPowerStarBurstPrefab", typeof(BombPowerScript)), "Sprite (powerLight1)", "Sprite (powerLight3)", "ring");
		Kids(Prefab("bombSplashPrefab", typeof(BombPowerScript)), "Sprite (powerLight1)", "Sprite (powerLight3)", "ring");
		Prefab("boost2BulletPrefab", typeof(UISprite), typeof(Boost2BulletScript));
		Prefab("cubeLinePrefab", typeof(UISprite));
		Kids(Prefab("fruitTrappedBulletPrefab", typeof(FruitTrappedBulletScript)), "powerLight1", "powerLight2", "powerLight3");
		// Runs after the cube's own prefabs exist. A field whose name matches a registered
		// template gets that template; every other empty field gets a new blank carrying
		// DestroyMe2S. Those blanks stay registered, so later scripts with the same field name
		// share them.
		FillPrefabs(cube.GetComponent<GameCube>(), typeof(DestroyMe2S));

		// the banners, the map and the managers
		Prefab("boosterBulletPrefab", typeof(UISprite), typeof(BoosterBulletScript));
		// A texture with a name label child.
		Kids(Prefab("facebookFriendIconPrefab", typeof(UITexture), typeof(FriendIconItemScript)), "PlayerName-Label");
		Prefab("rewardCoinsBulletPrefab", typeof(UISprite), typeof(JMRewardCoinsBullet));
		Kids(Prefab("floatingTextPrefab", typeof(FloatingText)), "textLabel");
		Kids(Prefab("adsItemPrefab", typeof(UISprite), typeof(AdsAppClick)), "Name-Label", "Price-Label", "App-Icon", "App-bookmark");
		// This template has no components, only a label child.
		Kids(Prefab("waitingWindowPrefab"), "WaitingLabel");
	}

	// ---------------------------------------------------------------- the board

	static GameObject BuildGameEngine()
	{
		GameObject go = Obj(null, "GameEngine");
		Obj(go, "Anchor");
		// The game, background, tile, backdrop and power panels are all siblings under the engine
		// root.
		GameObject game = Obj(go, "GamePanel", typeof(UIPanel));
		Obj(go, "BackgroundPanel", typeof(UIPanel));
		UIPanel tiles = Add<UIPanel>(go, "BackgroundTilePanel");
		UIPanel background1 = Add<UIPanel>(go, "Background1Panel");
		GameObject power = Obj(go, "PowerPanel", typeof(UIPanel));
		GameObject particles = Obj(go, "GameParticles");
		Add<GameHint>(game, "GameHint", typeof(UISprite));
		Add<ChuiScript>(game, "Chui", typeof(UISprite));
		UILabel dragged = Label(game, "FruitsNumDragged-Label");
		UISprite draggedBg = Sprite(game, "FruitsNumDragged-Bg");
		// GameEngine is added after its children exist, so each field below can point at an object
		// already built.
		GameEngine e = go.AddComponent<GameEngine>();
		e._cubeMoveSpeed = 600;	// px a second (GetCubeMoveSpeed scales it by deltaTime), as the power pieces fly
		e._backgroundTilePanel = tiles;
		e._background1Panel = background1;
		e._powerPanel = power;
		e._gameParticleObjs = particles;
		e._fruitsNumDraggedLabel = dragged;
		e._fruitNumDraggedBgSprite = draggedBg;
		// Each button carries a sliced background and a foreground sprite (see ImageButton).
		e.bombButton = ImageButton(game, "Bomb-Button");
		e.brushButton = ImageButton(game, "Brush-Button");
		// Fills the engine's remaining prefab fields. Names shared with GameCube resolve to the
		// same templates, including the DestroyMe2S blanks made for the cube.
		FillPrefabs(e, typeof(DestroyMe2S));
		return go;
	}

	static UIImageButton ImageButton(GameObject parent, string name)
	{
		UIImageButton b = Add<UIImageButton>(parent, name);
		Add<UISlicedSprite>(b.gameObject, "Background");
		Sprite(b.gameObject, "Foreground");
		return b;
	}

	// ---------------------------------------------------------------- views

	static GameObject BuildSplashView(GameObject uiRoot)
	{
		GameObject v = Obj(uiRoot, "SplashView", typeof(SplashView));
		Button(v, "Play-Button", typeof(PlayButtonClickScript));
		// This button carries two scripts on one object.
		Button(v, "PlayAsFacebook-Button", typeof(PlayAsFacebookButton), typeof(FacebookButtonClickScript));
		return v;
	}

	static GameObject BuildMainView(GameObject uiRoot)
	{
		GameObject v = Obj(uiRoot, "MainView");

		// the map: a dragged panel whose content holds a button per stage
		GameObject map = Obj(v, "Map");
		GameObject mapPanel = Obj(map, "MapPanel", typeof(UIPanel), typeof(MapSecScript));
		GameObject content = Obj(mapPanel, "AAATempO");
		// Creates one child per stage from 1 to STAGE_NUM, alternating sides and rising 85 per
		// stage: Stage1 at (-120, 85), Stage2 at (120, 170), Stage3 at (-120, 255).
		for (int i = 1; i <= MapPanel.STAGE_NUM; i++) {
			GameObject s = Obj(content, "Stage" + i, typeof(StageClickScript));
			// StageData is queried here at build time, before any script has woken.
			Sprite(s, "stageBg", StageData.GetInstance().IsBosstage(i) ? "StageOnBoss" : "StageOn");	// an open stage's picture, as UpdateStatus sets it
			Label(s, "stageLabel");
			At(s, (i % 2 == 0 ? 120 : -120), i * 85);
		}
		Label(Obj(content, "Player-Obj", typeof(UITexture), typeof(FacebookPlayer)), "PlayerName-Label");
		GameObject friends = Obj(content, "FriendIcons");
		List<GameObject> blocks = new List<GameObject>();
		// Eight road blocks. Each block's Unlock button holds the block's 1-based index.
		for (int i = 1; i <= 8; i++) {
			GameObject b = Obj(content, "RoadBlock" + i);
			Kids(b, "keyBg");
			GameObject option = Obj(b, "UnlockOption");
			Label(option, "UnlockTimeLabel");
			Button(option, "Unlock-Button", typeof(RoadBlockItemClick)).GetComponent<RoadBlockItemClick>()._blockIndex = i;
			// y = (20 + 20i) * 85 + 40. Block 1 sits at 3440, between Stage40 (3400) and Stage41
			// (3485); block 8 sits at 15340, between Stage180 and Stage181.
			At(b, 0, (20 + 20 * i) * 85 + 40);
			blocks.Add(b);
		}
		// Element 0 of the array is RoadBlock1, element 7 is RoadBlock8.
		content.AddComponent<RoadBlockManager>().blocksObjs = blocks.ToArray();
		Obj(map, "DeepBg", typeof(UISprite), typeof(KingMapDeepBgObj)).GetComponent<KingMapDeepBgObj>().mapObj = mapPanel;
		MapCloudManager clouds = Add<MapCloudManager>(content, "Clouds");
		// A single cloud sprite is handed over as the manager's base object.
		clouds.cloudBaseObj = Sprite(clouds.gameObject, "cloud01").gameObject;
		MapPanel mp = mapPanel.AddComponent<MapPanel>();
		mp.stageNum = MapPanel.STAGE_NUM;
		mp.contentWrapperObj = content;
		// No blank types are passed, so any map prefab field without a template gets a blank with
		// no components.
		FillPrefabs(mp);

		// the top: lives, coins, diamonds
		GameObject top = Obj(v, "Top");
		Add<CurrentLivesLabel>(top, "Lives-Label", typeof(UILabel));
		Add<CurrentLifeAddTimeLabel>(top, "LifeTime-Label", typeof(UILabel));
		Button(top, "AddLife-Button", typeof(PurchaseLifeButto));
		Add<CornsLabel>(top, "Coins-Label", typeof(UILabel));
		Button(top, "AddCoins-Button", typeof(JMPurchaseCoinsButton));
		// Uses the same label script as the coins label; only this instance sets diamondFlag.
		Add<CornsLabel>(top, "Diamonds-Label", typeof(UILabel)).diamondFlag = true;
		Button(top, "AddDiamonds-Button", typeof(JMPurchaseDiamondButton));

		// the bottom: the side menu, bonus, offers, Facebook
		GameObject bottom = Obj(v, "Bottom");
		GameObject menu = Obj(bottom, "SideMenu");
		// Order matters here: side[0] is the music button.
		UISprite[] side = {
			Button(menu, "Music-Button", typeof(MuteButtonClick)).GetComponent<UISprite>(),
			Button(menu, "Sound-Button", typeof(MuteButtonClick)).GetComponent<UISprite>(),
			Button(menu, "Settings-Button", typeof(JMFacebookButton)).GetComponent<UISprite>(),
			Button(menu, "MoreGames-Button", typeof(MoreAppButton)).GetComponent<UISprite>(),
			Button(menu, "GameCenter-Button", typeof(GameCenterButton)).GetComponent<UISprite>(),
		};
		// Only the music button sets the flag; the sound button keeps the script's default.
		side[0].GetComponent<MuteButtonClick>()._forMusic = true;
		// The settings button receives all five side-menu sprites.
		Button(bottom, "Setting-Button", typeof(SettingButton)).GetComponent<SettingButton>().buttons = side;
		Button(bottom, "DailyBonus-Button", typeof(JMDailyBonusButton));
		GameObject offer = Button(bottom, "LimitOffer-Button", typeof(LimitTimeOfferButton));
		Label(offer, "LimitOfferTime-Label");
		JMColumButton column = Add<JMColumButton>(bottom, "Column");
		column.button3Obj = Button(column.gameObject, "FirstPurchase-Button", typeof(JMFirstPurchaseButton));
		column.button4Obj = Button(column.gameObject, "Christmas-Button", typeof(JMChristmasPurchaseButton));
		Button(bottom, "Invite-Button", typeof(JMFacebookInviteButton));
		Button(bottom, "Message-Button", typeof(JMMessageButton));

		// the stage panel (off screen until a stage is chosen) and the stage-pass panel
		UISprite black = Add<UISprite>(v, "BlackBg", typeof(SettingBlankButton));
		GameObject stageView = Obj(v, "StageView");
		At(stageView, 1136, -1136);
		StageDescPanel desc = Add<StageDescPanel>(stageView, "StageDescPanel");
		desc._stageTargetDescLabel = Label(desc.gameObject, "TargetDesc-Label");
		desc._star1 = Sprite(desc.gameObject, "star1", "Star");
		desc._star2 = Sprite(desc.gameObject, "star2", "Star");
		desc._star3 = Sprite(desc.gameObject, "star3", "Star");
		StageTargetObj target = Add<StageTargetObj>(stageView, "StageTarget");
		// With no script and no tick name, the result is a plain Gather object holding four items.
		target.gatherObj = GatherStatus(target.gameObject, null, null);
		target.bossObj = Sprite(target.gameObject, "Boss", "Boss").gameObject;
		JMBoosterPanel boosters = Add<JMBoosterPanel>(stageView, "BoosterPanel");
		JMBoosterItemScript[] items = new JMBoosterItemScript[4];
		// Creates four booster items with bIndex 1 to 4. Each has background and numIcon sprites
		// plus a "duihao" tick sprite.
		for (int i = 0; i < 4; i++) {
			items[i] = Add<JMBoosterItemScript>(boosters.gameObject, "Booster" + (i + 1));
			items[i].bIndex = i + 1;
			Sprite(Kids(items[i].gameObject, "background", "numIcon"), "duihao", "duihao");
		}
		boosters.booster1Script = items[0];
		boosters.booster2Script = items[1];
		boosters.booster3Script = items[2];
		boosters.booster4Script = items[3];
		// The heart sprites are children of the play button.
		PlayGameButton play = Button(stageView, "Play-Button", typeof(PlayGameButton)).GetComponent<PlayGameButton>();
		play._lifeHeartBulletSprite = Sprite(play.gameObject, "HeartBullet");
		play._lifeHeartStartObj = Sprite(play.gameObject, "HeartStart").gameObject;
		play._lifeHeartShadowObj = Sprite(play.gameObject, "HeartShadow").gameObject;
		Button(stageView, "Close-Button", typeof(StageDescribeCloseButton));
		// The friends object under the map content is handed over so the leaderboard's friend-icon
		// field points at it.
		BuildFacebookPanel(v, friends);

		GameObject pass = Obj(v, "StagePass");
		// Placed off screen on the left, mirroring the stage view's position on the right.
		At(pass, -1136, -1136);
		StagePassPanel passPanel = pass.AddComponent<StagePassPanel>();
		passPanel._star1 = Sprite(pass, "star1", "Star");
		passPanel._star2 = Sprite(pass, "star2", "Star");
		passPanel._star3 = Sprite(pass, "star3", "Star");
		passPanel._rewardCoinsLabel = Label(pass, "RewardCoins-Label");
		FillPrefabs(passPanel);
		Button(pass, "Home-Button", typeof(StagePassHomeButtonScript));
		Button(pass, "OK-Button", typeof(ChapterOKButton));
		Obj(pass, "ChapterIcon", typeof(UISprite), typeof(ChapterIcon));
		Obj(pass, "Chapter-Label", typeof(UILabel), typeof(ChapterLabel));
		Obj(pass, "Congratulations-Label", typeof(UILabel), typeof(CongratulationsLabel));

		// MainView is added last, so all five of its fields point at objects that already exist.
		MainView main = v.AddComponent<MainView>();
		main.blackBg = black;
		main.stageViewObj = stageView;
		main.stagePassObj = pass;
		main.topObjs = top;
		main.bottomObjs = bottom;
		return v;
	}

	static void BuildFacebookPanel(GameObject parent, GameObject friends)
	{
		GameObject go = Obj(parent, "FacebookLeaderboard");
		GameObject login = Obj(go, "Login");
		GameObject loading = Obj(go, "Loading");
		// Two draggable boards, each given a grid child below.
		GameObject stageBoard = Obj(go, "StageLeaderboard", typeof(UIDraggablePanel));
		GameObject scoreBoard = Obj(go, "StageScoreLeaderboard", typeof(UIDraggablePanel));
		GameObject invite = Obj(go, "InviteReward");
		GameObject share = Obj(go, "Share");
		FacebookLeaderboardPannel p = go.AddComponent<FacebookLeaderboardPannel>();
		p.facebookFriendsPlayerIconObj = friends;
		p.facebookLoginObj = login;
		p.facebookLoadingObj = loading;
		p.loadingText = Label(loading, "Loading-Label");
		p.facebookNoFriendsObj = Obj(go, "NoFriends");
		p.facebookStageLeaderboardObj = stageBoard;
		p.facebookStageLeaderboardUIGrid = Add<UIGrid>(stageBoard, "grid");
		p.fStageDraggablePanel = stageBoard.GetComponent<UIDraggablePanel>();
		p.facebookStageScoreLeaderboardObj = scoreBoard;
		p.facebookStageScoreUIGrid = Add<UIGrid>(scoreBoard, "grid");
		p.fStageScoreDraggablePanel = scoreBoard.GetComponent<UIDraggablePanel>();
		p.inviteRewardObj = invite;
		p.inviteRewardButton = Sprite(invite, "Invite-Button");
		// The invite script is added to the invite sprite's own object.
		p.inviteRewardButtonScript = p.inviteRewardButton.gameObject.AddComponent<InviteRewardButton>();
		p.inviteRewardButtonLabel = Label(p.inviteRewardButton.gameObject, "Invite-Label");
		p.shareObj = share;
		p.shareTitleLabel = Label(share, "ShareTitle-Label");
		p.shareRewardLabel = Label(share, "ShareReward-Label");
		p.shareCoinsSprite = Sprite(share, "ShareCoins", "PopWindowCoins");
		Button(share, "Share-Button", typeof(FacebookShareButtonClickScript));
		// Both templates are made here, before FillPrefabs(p) at the end, so fields with either
		// name get them instead of blanks.
		Kids(Prefab("friendScorePrefab"), "Name-Label", "Score-Label");
		Kids(Prefab("friendNoScorePrefab"), "Name-Label");
		FillPrefabs(p);
	}

	static GameObject BuildGameView(GameObject uiRoot)
	{
		GameObject v = Obj(uiRoot, "GameView", typeof(GameView));
		Button(v, "Pause-Button", typeof(SystemButton));
		Obj(v, "Score-Label", typeof(UILabel), typeof(GameScore));
		Obj(v, "Stage-Label", typeof(UILabel), typeof(CurrentStageLabel));
		// The combo slider carries a filled sprite as its child.
		Add<UIFilledSprite>(Obj(v, "ComboSlider", typeof(ComboSlider)), "FilledSprite (ButtonBackground)");
		return v;
	}

	// the game's banners and background splash, outside the views: they slide in and out (or fade) themselves, and
	// start with the scene
	static GameObject BuildBanners(GameObject uiRoot)
	{
		// The background splash sprite sits directly under UIRoot.
		Add<UISprite>(uiRoot, "BackgroundSplash", typeof(BackgroundSplashSprite));

		// the top banner: moves, stars, gather targets, boss
		GameObject top = Obj(uiRoot, "TopBanner");
		At(top, 0, 150);
		GameObject moves = Obj(top, "Moves");
		GameObject stars = Obj(top, "Stars");
		GameObject gather = Obj(top, "TargetGather");
		GameObject grid = Obj(gather, "gathergrid");
		// Children are numbered by item: gatherItem2 holds gather2, gatherLabel2 and the tick
		// gatherOK2.
		for (int i = 1; i <= 4; i++)
			Sprite(Kids(Obj(grid, "gatherItem" + i), "gather" + i, "gatherLabel" + i), "gatherOK" + i, "duihao").alpha = 0;	// hidden until a target is reached
		GameObject boss = Obj(top, "TargetBoss");
		GameTopBannerView t = top.AddComponent<GameTopBannerView>();
		// Two fields point at the same moves object, and likewise two fields point at the stars
		// object below.
		t.targetMovesObj = moves;
		t._movesObj = moves;
		t._movesLabel = Label(moves, "Moves-Label");
		t.starsObj = stars;
		t._starsobj = stars;
		t._starFillBar = Add<UIFilledSprite>(stars, "StarFillBar");
		t._star1 = Add<UIFilledSprite>(stars, "star1");
		t._star1.spriteName = "Star";
		t._star2 = Add<UIFilledSprite>(stars, "star2");
		t._star2.spriteName = "Star";
		t._star3 = Add<UIFilledSprite>(stars, "star3");
		t._star3.spriteName = "Star";
		t._girlSprite = Sprite(top, "Girl");
		t.targetGatherObj = gather;
		t.targetBossObj = boss;
		t._bossLifePercentLabel = Label(boss, "BossLifePercent-Label");
		t._bossLifeAmtLabel = Label(boss, "BossLifeAmt-Label");
		t._bossLifeSlider = Add<UIFilledSprite>(boss, "BossLifeSlider");
		t._bossCubeType1 = Sprite(boss, "bossCubeType1");
		t._bossCubeType2 = Sprite(boss, "bossCubeType2");
		t._bossCubeType3 = Sprite(boss, "bossCubeType3");
		t._bossCubeTypeBg1 = Sprite(boss, "bossCubeTypeBg1", "bossCubeTypeBg1");
		t._bossCubeTypeBg2 = Sprite(boss, "bossCubeTypeBg2", "bossCubeTypeBg2");
		t._bossCubeTypeBg3 = Sprite(boss, "bossCubeTypeBg3", "bossCubeTypeBg3");
		t._bossCubeTypeBg1.alpha = t._bossCubeTypeBg2.alpha = t._bossCubeTypeBg3.alpha = 0;	// hidden until a boss stage shows them
		t.bossCubeTargetAnchor = Obj(boss, "BossCubeTargetAnchor");
		Button(top, "Shop-Button", typeof(PurchaseCoinsButton));
		// Fills the banner's prefab fields, creating DestroyMe2S blanks for any names still
		// unmatched.
		FillPrefabs(t, typeof(DestroyMe2S));

		// the bottom banner: boosters B1..B5 (its script is added when the scene wakes, see Load)
		GameObject bottom = Obj(uiRoot, "BottomBanner");
		At(bottom, 0, -1250);
		for (int i = 1; i <= 5; i++) {
			GameObject b = Obj(bottom, "Booster" + i);
			// The booster script sits on the "button" child, while countLabel is that child's
			// sibling under Booster i.
			KingBoosterItemScript k = Button(b, "button", typeof(KingBoosterItemScript)).GetComponent<KingBoosterItemScript>();
			k.boosterIndex = i;
			k._countLabel = Label(b, "countLabel");
		}
		return bottom;
	}

	// the views the menus switch to besides map and game
	static void BuildOtherViews(GameObject uiRoot, GameObject[] views)
	{
		views[4] = Obj(uiRoot, "AboutView");
		Button(views[4], "Back-Button", typeof(AboutBackButton));
		GameObject shop = views[5] = Obj(uiRoot, "ShopView");
		Button(shop, "Back-Button", typeof(ContinueBackButton));
		Button(shop, "AddCoins-Button", typeof(AddCoinsButton));
		GameObject boost = views[6] = Obj(uiRoot, "BoostView");
		BoostPanel bp = boost.AddComponent<BoostPanel>();
		UISprite[] switches = new UISprite[4];
		for (int i = 0; i < 4; i++) {
			switches[i] = Button(boost, "Switch" + (i + 1), typeof(SwitchClick)).GetComponent<UISprite>();
			switches[i].GetComponent<SwitchClick>().index = i + 1;
		}
		bp.switch1 = switches[0];
		bp.switch2 = switches[1];
		bp.switch3 = switches[2];
		bp.switch4 = switches[3];
		bp.totalPriceLabel = Label(boost, "TotalPrice-Label");
		GameObject scores = views[9] = Obj(uiRoot, "GlobalScoresView");
		GlobalLeaderBoardPanel global = Add<GlobalLeaderBoardPanel>(scores, "GlobalLeaderBoard");
		Add<UIGrid>(global.gameObject, "grid");
		// Both fields receive the same template.
		global.adsItemPrefab = global.itemPrefab = Template("adsItemPrefab");
		LocalLeaderBoardPanel local = Add<LocalLeaderBoardPanel>(scores, "LocalLeaderBoard");
		Add<UIGrid>(local.gameObject, "grid");
		local.itemPrefab = Template("adsItemPrefab");
		Button(scores, "Global-Button", typeof(GlobalScoresButtone));
		Button(scores, "Local-Button", typeof(LocalScoresButton));
		GameObject more = views[10] = Obj(uiRoot, "MoreAppsView");
		// Each App button gets the id at its position: App1 gets the first string and App6 the
		// last.
		string[] apps = { "601229245", "627935167", "639101756", "616727645", "622336282", "645553475" };
		for (int i = 0; i < apps.Length; i++)
			Button(more, "App" + (i + 1), typeof(MoreAppItemClick)).GetComponent<MoreAppItemClick>().appId = apps[i];
		Button(more, "Back-Button", typeof(ContinueBackButton));
		GameObject over = views[11] = Obj(uiRoot, "GameOverView");
		GameOverLeaderPanel board = Add<GameOverLeaderPanel>(over, "GameOverLeaderPanel");
		Add<UIGrid>(board.gameObject, "grid");
		board.adsItemPrefab = board.itemPrefab = Template("adsItemPrefab");
		Button(over, "Back-Button", typeof(GameOverBackButton));
		Button(over, "Replay-Button", typeof(GameOverReplayButton));
		Button(over, "PlayAgain-Button", typeof(GameOverPlayAgainButton));
	}

	// ---------------------------------------------------------------- message windows

	static void BuildMessageWindow(GameObject uiRoot)
	{
		// The MessageWindow object sits under UIRoot; its script is added at the end, once every
		// window template exists.
		GameObject go = Obj(uiRoot, "MessageWindow");
		Kids(Prefab("messageWindowPrefab"), "Title-Label", "Message-Label");
		Button(templates["messageWindowPrefab"], "OK-Button", typeof(MessageOKButton));
		Button(templates["messageWindowPrefab"], "NO-Button", typeof(MessageNOButton));
		Kids(Prefab("warningWindowPrefab", typeof(MessageWindowBlankClick)), "Message-Label");
		// The warning window's only button carries the same script as the message window's NO
		// button.
		Button(templates["warningWindowPrefab"], "OK-Button", typeof(MessageNOButton));

		GameObject diamonds = Prefab("purchaseDiamondsWindowPrefab", typeof(JMPurchaseWindow), typeof(JMPurchaseDiamondWindow));
		JMPurchaseCoinsItemScript[] dItems = new JMPurchaseCoinsItemScript[6];
		// Items 2 to 7 fill slots 0 to 5: PurchaseItem2 goes to dItems[0] and PurchaseItem7 to
		// dItems[5].
		for (int i = 2; i <= 7; i++) {
			GameObject item = Obj(diamonds, "PurchaseItem" + i);
			Label(item, "Amount-Label");
			Label(item, "Price-Label");
			// The Buy-Button carries both the item script and the buy script, and the buy script
			// is linked to the window.
			dItems[i - 2] = Button(item, "Buy-Button", typeof(JMPurchaseCoinsItemScript), typeof(JMPurchaseBuyButton)).GetComponent<JMPurchaseCoinsItemScript>();
			dItems[i - 2].GetComponent<JMPurchaseBuyButton>().purchaseWindow = diamonds.GetComponent<JMPurchaseWindow>();
		}
		diamonds.GetComponent<JMPurchaseWindow>().itemScripts = dItems;
		Button(diamonds, "Close-Button", typeof(JMPurchaseDiamondCloseButton));

		GameObject coins = Prefab("purchaseCoinsWindowPrefab", typeof(JMPurchaseCoinsWindow));
		JMPurchaseCItemScript[] cItems = new JMPurchaseCItemScript[6];
		for (int i = 1; i <= 6; i++) {
			GameObject item = Obj(coins, "PurchaseItem" + i);
			// Coin items 1 to 6 go to cItems[0] to cItems[5]. The item script sits on an "Item"
			// child under each buy button.
			GameObject buyButton = Button(item, "Buy-Button", typeof(JMPurchaseCBuyButton));
			buyButton.GetComponent<JMPurchaseCBuyButton>().purchaseWindow = coins.GetComponent<JMPurchaseCoinsWindow>();
			cItems[i - 1] = Button(buyButton, "Item", typeof(JMPurchaseCItemScript)).GetComponent<JMPurchaseCItemScript>();
		}
		coins.GetComponent<JMPurchaseCoinsWindow>().itemScripts = cItems;
		Button(coins, "Close-Button", typeof(JMPurchaseCoinsCloseButton));

		GameObject life = Prefab("lifePurchaseWindowPrefab");
		// The life window reuses the label scripts from the main view's top bar.
		Obj(life, "Lives-Label", typeof(UILabel), typeof(CurrentLivesLabel));
		Obj(life, "LifeTime-Label", typeof(UILabel), typeof(CurrentLifeAddTimeLabel));
		Button(life, "Refill-Button", typeof(JMPurchaseLifeRefillButton));
		Button(life, "IncreaseMax-Button", typeof(JMIncreaseMaxLive));
		BuyLifeByCoinsButton byCoins = Button(life, "BuyByCoins-Button", typeof(BuyLifeByCoinsButton)).GetComponent<BuyLifeByCoinsButton>();
		byCoins._priceLabel = Label(byCoins.gameObject, "Price-Label");
		Button(life, "AskFriend-Button", typeof(AskFriendForLifeButton));
		Button(life, "Close-Button", typeof(PurchaseLifeClose));

		GameObject failed = Prefab("stageFailedWindowPrefab");
		StageFailedWindow fw = failed.AddComponent<StageFailedWindow>();
		// Uses StageFailGatherStatus, with a "gatherOk" tick sprite in each item.
		fw.gatherObj = GatherStatus(failed, typeof(StageFailGatherStatus), "gatherOk");
		fw.bossObj = Sprite(failed, "Boss", "Boss").gameObject;
		fw.bossLifeLabel = Label(failed, "BossLife-Label");
		fw.lvLabel = Label(failed, "Level-Label");
		Button(failed, "Replay-Button", typeof(StageFailReplayButton));
		Button(failed, "Home-Button", typeof(StageFailHomeButton));
		Button(failed, "Close-Button", typeof(StageFailCloseButton));

		GameObject outMoves = Prefab("OutMovesWindowPrefab");
		OutMoveWindow ow = outMoves.AddComponent<OutMoveWindow>();
		ow._bossSprite = Sprite(outMoves, "Boss", "Boss");
		ow._bossLifeLabel = Label(outMoves, "BossLife-Label");
		ow.gatherObj = GatherStatus(outMoves, typeof(StageFailGatherStatus), "gatherOk");
		Button(outMoves, "PlayOn-Button", typeof(StageFailPlayOnButton));
		Button(outMoves, "Close-Button", typeof(OutMoveWindowCloseButton));

		GameObject banner = Prefab("stageTargetBannerPrefab");
		StageTargetGatherObj tg = banner.AddComponent<StageTargetGatherObj>();
		Label(banner, "Label");
		// The target banner's gather items have no tick.
		tg.gatherObj = GatherStatus(banner, typeof(StageTargetGatherStatus), null);
		tg.bossObj = Sprite(banner, "Boss", "Boss").gameObject;

		GameObject pause = Prefab("pauseWindowPrefab");
		Button(pause, "Resume-Button", typeof(PauseResumeButton));
		Button(pause, "Restart-Button", typeof(PauseRestartButton));
		Button(pause, "GiveUp-Button", typeof(PauseBackButton));
		GameObject options = Obj(pause, "Options", typeof(OptionsPanel));
		// Points each checkbox's eventReceiver at the Options object, which holds OptionsPanel,
		// and its functionName at the handler for that setting.
		foreach (var (n, f) in new[] { ("MagicEffectCheckbox", "OnActivateMagic"), ("BGMCheckbox", "OnActivateBGM"), ("SECheckbox", "OnActivateSE") }) {
			UICheckbox box = Add<UICheckbox>(options, n, typeof(UISprite));
			box.eventReceiver = options;
			box.functionName = f;
		}
		Button(options, "Back-Button", typeof(OptionsBackButton));

		GameObject setting = Prefab("settingWindowPrefab");
		JMSettingFacebookConnectButton connect = Button(setting, "Facebook-Button", typeof(JMSettingFacebookConnectButton)).GetComponent<JMSettingFacebookConnectButton>();
		connect._buttonLabel = Label(connect.gameObject, "Facebook-Label");
		Obj(setting, "FacebookName-Label", typeof(UILabel), typeof(JMSettingWindowFacebookNameLabel));
		Button(setting, "Email-Button", typeof(JMEmailButton));
		Button(setting, "Restore-Button", typeof(RestoreButton));
		Button(setting, "RemoveAds-Button", typeof(PurchaseCoinsButtonKing));
		Button(setting, "Close-Button", typeof(CloseSettingButton));

		GameObject email = Prefab("emailWindowPrefab");
		Button(email, "PurchaseIssue-Button", typeof(JMEmailPurchaseIssueButton));
		Button(email, "ReportBug-Button", typeof(JMEmailReportBugButton));
		Button(email, "Suggestion-Button", typeof(JMEmailSuggestionButton));
		Button(email, "Close-Button", typeof(JMEmailCloseButton));

		GameObject review = Prefab("reviewWindowPrefab");
		Button(review, "OK-Button", typeof(ReviewWindowOKButton));
		Button(review, "Later-Button", typeof(ReviewWindowLaterButton));
		Button(review, "Never-Button", typeof(ReviewWindowNeverButton));

		GameObject offer = Prefab("limitOfferWindowPrefab");
		LimitOfferWindow lw = offer.AddComponent<LimitOfferWindow>();
		GameObject[] offerItems = new GameObject[7];
		UILabel[] offerCounts = new UILabel[7];
		// Seven items, each with a count label. item1 goes to item1Obj and itemCountLabel1, and so
		// on up to 7.
		for (int i = 0; i < 7; i++) {
			offerItems[i] = Sprite(offer, "item" + (i + 1)).gameObject;
			offerCounts[i] = Label(offerItems[i], "itemCount-Label");
		}
		lw.item1Obj = offerItems[0]; lw.item2Obj = offerItems[1]; lw.item3Obj = offerItems[2]; lw.item4Obj = offerItems[3];
		lw.item5Obj = offerItems[4]; lw.item6Obj = offerItems[5]; lw.item7Obj = offerItems[6];
		lw.itemCountLabel1 = offerCounts[0]; lw.itemCountLabel2 = offerCounts[1]; lw.itemCountLabel3 = offerCounts[2]; lw.itemCountLabel4 = offerCounts[3];
		lw.itemCountLabel5 = offerCounts[4]; lw.itemCountLabel6 = offerCounts[5]; lw.itemCountLabel7 = offerCounts[6];
		lw.timeLabel = Label(offer, "Time-Label");
		Button(offer, "Buy-Button", typeof(JMPurchaseLimitOfferButton));
		Button(offer, "Close-Button", typeof(LimitTimeOfferCloseButton));

		GameObject first = Prefab("firstPurchaseWindowPrefab");
		Button(first, "Buy-Button", typeof(JMFirstPurchaseBuyButton));
		Button(first, "Close-Button", typeof(JMFirstPurchaseCloseButton));
		GameObject christmas = Prefab("christmasPurchaseWindowPrefab");
		// The Christmas window's buy button carries the same script as the first-purchase
		// window's.
		Button(christmas, "Buy-Button", typeof(JMFirstPurchaseBuyButton));
		Button(christmas, "Close-Button", typeof(JMChristmasPurchaseCloseButton));
		Button(Prefab("firstPurchaseFlashWindowPrefab"), "Close-Button", typeof(JMFirstPurchaseSplashCloseButton));
		// "AmtLabel" becomes a label because it contains "Label".
		Button(Kids(Prefab("christmasPurchaseFlashWindowPrefab"), "AmtLabel"), "Close-Button", typeof(JMFirstPurchaseSplashCloseButton));

		GameObject daily = Prefab("dailyBonusWindowPrefab");
		GameObject bonusPanel = Obj(daily, "bonusPanel", typeof(UIPanel));
		for (int i = 1; i <= 15; i++) {
			// Amount-Label, day-Label and buttonText become labels; background, buttonBg and icon
			// become sprites. The hand and claimed sprites are added after them.
			GameObject item = Kids(Obj(bonusPanel, "Item" + i, typeof(JMDailyBonusItemScript)), "Amount-Label", "background", "day-Label", "buttonBg", "icon", "buttonText");
			Sprite(item, "hand", "hand");
			Sprite(item, "claimed", "claimed");
		}
		Button(daily, "Close-Button", typeof(JMDailyBonusCloseButton));
		// "bonusAmount" is a label through the exact-name rule; "bonusIcon" is a sprite.
		Button(Kids(Prefab("bonusFlashWindowPrefab"), "bonusIcon", "bonusAmount", "TitleLabel"), "Close-Button", typeof(JMBonusFlashCloseButton));

		GameObject buy = Prefab("buyBoosterWindowPrefab");
		JMBuyBoosterWindow bw = buy.AddComponent<JMBuyBoosterWindow>();
		bw._descLabel = Label(buy, "Desc-Label");
		bw._boosterIconSprite = Sprite(buy, "BoosterIcon");
		bw._amountLabel = Label(buy, "Amount-Label");
		bw._priceLabel = Label(buy, "Price-Label");
		bw._priceIcon = Sprite(buy, "PriceIcon");
		Button(buy, "Buy-Button", typeof(JMBuyBoosterBuyButton)).GetComponent<JMBuyBoosterBuyButton>().bWindow = bw;
		Button(buy, "Close-Button", typeof(JMBuyBoosterCloseButton));

		GameObject bossSelector = Prefab("bossStageSelectorWindowPrefab");
		for (int i = 1; i <= 3; i++) {
			// Three play buttons with buttonIndex 1 to 3, each with a price label.
			JMBossSelectorPlayButton b = Button(bossSelector, "Play-Button" + i, typeof(JMBossSelectorPlayButton)).GetComponent<JMBossSelectorPlayButton>();
			b.buttonIndex = i;
			b._priceLabel = Label(b.gameObject, "Price-Label");
		}
		Button(bossSelector, "Close-Button", typeof(JMBossSelectorCloseButton));

		GameObject boostBuy = Kids(Prefab("boostPurchasePrefab"), "boostIcon", "price-Label");
		Button(boostBuy, "OK-Button", typeof(BoostPurchaseWindowOKButton));
		Button(boostBuy, "Close-Button", typeof(BoostPurchaseWindowCloseButton));
		Button(Kids(Prefab("boostUnlockMessagePrefab"), "Message-Label", "propIcon"), "Close-Button", typeof(JMBoosterUnlockCloseButton));
		// The "message" label sits under a cObjs child rather than under the template itself.
		Kids(Obj(Prefab("boostTrainingPrefab"), "cObjs"), "message");
		Kids(Prefab("trainingWindowPrefab", typeof(UISprite), typeof(JMTrainingWindowBlankClick)), "message");
		Kids(Prefab("trainingWindowExPrefab", typeof(UISprite), typeof(JMTrainingWindowBlankClick)), "message");
		Kids(Prefab("trainingImageWindowExPrefab", typeof(UISprite), typeof(JMTrainingWindowBlankClick)), "message", "icon");
		Button(Prefab("fMessageWindowPrefab"), "Close-Button", typeof(JMMessageCloseButton));
		Kids(Prefab("crossPromitionWindowPrefab"), "snapshot");
		Kids(Prefab("friendAppRequestWindowPrefab"), "FriendName-Label", "Message-Label");
		// The texture is added directly because Kids only creates labels and sprites.
		Add<UITexture>(templates["friendAppRequestWindowPrefab"], "FriendProfile-Texture");

		// Added after every window template exists, so fields matching these names get real
		// templates. Other empty fields get blanks with no components.
		FillPrefabs(go.AddComponent<MessageWindow>());
	}

	// the gather targets of a window: gatherItem1..4, each with its sprite, count and tick
	static GameObject GatherStatus(GameObject parent, Type script, string ok)
	{
		// The ternary keeps a null script out of the params slot. Obj(parent, "Gather", null)
		// would pass a null array, and the foreach in Obj would throw.
		GameObject g = script == null ? Obj(parent, "Gather") : Obj(parent, "Gather", script);
		for (int i = 1; i <= 4; i++) {
			// Each item's children are named gather1 and gatherLabel1 whatever the item's number,
			// unlike the top banner's loop, which numbers them per item.
			GameObject item = Kids(Obj(g, "gatherItem" + i), "gather1", "gatherLabel1");
			if (ok != null)
				Sprite(item, ok, "duihao");
		}
		return g;
	}

	// ---------------------------------------------------------------- managers

	static GameObject BuildManagers(GameObject mainView)
	{
		GameObject go = Obj(null, "Managers");
		Obj(go, "DataManager", typeof(DataManager));
		Obj(go, "LifeManager", typeof(LifeManager));
		MusicManager music = Add<MusicManager>(go, "MusicManager");
		// Gives each public AudioClip field of MusicManager a clip named after the field, so none
		// of them is left null.
		foreach (FieldInfo f in typeof(MusicManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(music, new AudioClip { name = f.Name });
		Obj(go, "DailyBonusManager", typeof(DailyBonusManager));
		Obj(go, "ShareManager", typeof(ShareManager));
		Obj(go, "UserRewardManager", typeof(UserRewardManager));
		LimitTimeProductManager offer = Add<LimitTimeProductManager>(go, "LimitTimeProductManager");
		// These path lookups depend on names set in BuildMainView. If either name changes, Find
		// returns null and the member access throws here.
		offer.iconObj = mainView.transform.Find("Bottom/LimitOffer-Button").gameObject;
		offer.timeLabel = offer.iconObj.transform.Find("LimitOfferTime-Label").GetComponent<UILabel>();
		Obj(go, "AdBannerManager", typeof(AdBannerManager));
		Obj(go, "GameCenterConnection", typeof(GameCenterConnection));
		Obj(go, "DataServerManager", typeof(DataServerManager));
		Obj(go, "GoogleIABInit", typeof(GoogleIABInit));
		Obj(go, "MyGoogleIABEventListener", typeof(MyGoogleIABEventListener));
		// The pause window's template is assigned directly, not through FillPrefabs.
		Add<PauseWindow>(go, "PauseWindow").pauseWindowPrefab = templates["pauseWindowPrefab"];
		// Fields named like templates from BuildPrefabs, such as waitingWindowPrefab or
		// floatingTextPrefab, get those templates.
		FillPrefabs(Add<WaitingWindow>(go, "WaitingWindow"));
		FillPrefabs(Add<FloatingTextManager>(go, "FloatingTextManager"));
		return go;
	}
}
