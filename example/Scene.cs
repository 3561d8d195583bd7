// The scene that the game's Unity scene file and prefabs would hold, built from a table.
//
// Each line of a table is one object, indented two spaces under its parent:
//     names: Component Component+ field=value ...
// - several names on one line make several objects of the same make (children included);
// - "a{1-4}" stands for a1..a4 ("{1-N}" uses the stage count), and "$" in its line for the number;
// - a name ending in "!" starts inactive; "~" in a name stands for a space;
// - "objName=wireName" names the object objName but wires it to fields called wireName;
// - "Type+" also gives that component a child for each of its public widget or GameObject fields that is
//   still empty, named after the field, as the inspector would;
// - "field=value" sets a public int, bool, float, string or enum field of the line's components, or a Transform
//   field to the object of that name made above.
// Public fields of every component are then wired by name, as the inspector would have them (Wire), and art
// fields (sounds, fonts) get blank art.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds the scene once through Build, then serves lookups. Build fills the static registries
/// below, and Program later uses Find, IsPrefab and AllObjects to reach objects by name. All state
/// is static, so a second Build would add to the registries from the first one rather than replace
/// them.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Build sets this and puts every prefab under it. IsPrefab compares an object's root with it,
	/// and Art parents the shared font under it, so both need Build to have set it first.
	/// </summary>
	public static GameObject PrefabRoot;
	/// <summary>
	/// Maps a name to every object made with it, in the order they were made. Prefabs are added
	/// first, so list[0] is the prefab when a prefab and a scene object share a name. The comparer
	/// ignores case so that field names such as "coins" or "_gamePanel" match object names.
	/// </summary>
	static readonly Dictionary<string, List<GameObject>> named =
		new Dictionary<string, List<GameObject>>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Each entry is {object name, component type name} for a "Type+" token. Make records them, and
	/// Build expands them only after both tables are built, so children that the table declares
	/// already exist and are not duplicated.
	/// </summary>
	static readonly List<string[]> plusFields = new List<string[]>();
	/// <summary>
	/// Every component that Make or AddFieldChildren adds, kept so that Wire can visit each one
	/// after the whole scene exists.
	/// </summary>
	static readonly List<Component> components = new List<Component>();
	/// <summary>
	/// The last number of a "{1-N}" range. Build sets it before Add runs, because Add reads it
	/// while expanding names.
	/// </summary>
	static int stageCount;

	// The prefabs: what the code gets from their copies.
	static readonly string[] Prefabs = {
		"cubePrefab: GameCube",
		"  Background numOutput: UISprite",
		"FruitChainPrefab SliderSpritePrefab: UISprite",
		"cubeLinePrefab: UISprite CubeLineAnimScript",
		"TrappedLabelPrefab TrappedPrefab: UIFilledSprite UILabel",
		"bombCounterLabelPrefab: UILabel",
		"cubePowerPrefab: CubePowerScript UISprite",
		"  powerLight{1-4}: UISprite",
		"cubeTestPrefab: CubeTestScript UILabel",
		"cubeBackgroundPrefab: GameCubeBackground UISprite",
		"cubeFramePrefab: GameCubeBackgroundFrame UISprite",
		"volutionInPrefab: CubeVolutionObj volutionInFlag=true UISprite",
		"volutionOutPrefab: CubeVolutionObj volutionInFlag=false UISprite",
		"volutionCirclePrefab: UISprite",
		"victorySpritePrefab: SpriteUpInDownOut1 UISprite",
		"gameTextLabelPrefab: LabelUpInDownOut UILabel",
		"fishPowerPrefab_4_1: FishPower_4_1 UISprite",
		"fishPowerPrefab_4_2: FishPower_4_2 UISprite",
		"fishPowerPrefab_4_2_1: FishPower_4_2_1 UISprite",
		"fishPowerPrefab_4_2_2: FishPower_4_2_2 UISprite",
		"fishPowerPrefab_4_3: FishPower_4_3 UISprite",
		"fishPowerPrefab_4_4: FishPower_4_4 UISprite",
		"fishPowerPrefab_4_5: FishPower_4_5 UISprite",
		"fishPowerPrefab_5_1: FishPower_5_1 UISprite",
		"fishPowerPrefab_5_2: FishPower_5_2 UISprite",
		"fishPowerPrefab_5_3: FishPower_5_3 UISprite",
		"fishPowerPrefab_5_4: FishPower_5_4 UISprite",
		"fishPowerPrefab_c_1: FishPower_C_1 UISprite",
		"GatherBulletPrefab: GatherBullet",
		"  s: UISprite",
		"gatherCandyBulletPrefab: GatherCandyBulletScript",
		"  s: UISprite",
		"gatherGeneralSpriteBulletPrefab: GatherGeneralSpriteBulletScript",
		"  s: UISprite",
		"gatherGeneralBulletPrefab: GatherGeneralBulletScript UISprite",
		"cubePowerPiecePrefab: CubePowerPieceScript UISprite",
		"cubeIcePowerPiecePrefab: CubeIcePowerPieceScript UISprite",
		"kingCubePowerPiecePrefab: KingCubePowerPieceScript UISprite",
		"magicPowerPiecePrefab: KingBoosterPowerPieceScript UISprite",
		"superPowerPiecePrefab: SuperPowerScript UISprite",
		"prop3BulletPrefab: Props3PowerScript1 UISprite",
		"cubePowerGenBulletPrefab: CubePowerGenBulletScript UISprite",
		"bombSplashPrefab: BombPowerScript UISprite",
		"splashBulletPrefab: SplashBulletScript UISprite",
		"trailPrefab: TrailRenderer",
		"boost2BulletPrefab: Boost2BulletScript UISprite",
		"boost3BulletPrefab: Boost3BulletScript UISprite",
		"booster2Prefab: Props3Script UISprite",
		"props1Prefab: Props1Script UISprite",
		"props5Prefab: Props5Script UISprite",
		"ballBulletPrefab: BallBulletScript UISprite",
		"eggyBulletPrefab: EggyBulletScript UISprite",
		"honeyBulletPrefab: HoneyBulletScript UISprite",
		"mudBulletPrefab: MudBulletScript UISprite",
		"pumpkinBulletPrefab: PumpkinBulletScript UISprite",
		"piggyBulletPrefab: PiggyBulletScript UISprite",
		"spreadIceBulletPrefab: SpreadIceBulletScript UISprite",
		"bossBulletPrefab: BossAttackBulletScript UISprite",
		"EggBulletPrefab: EggBulletScript UISprite",
		"cubeTrappedBullet=fruitTrappedBulletPrefab: FruitTrappedBulletScript UISprite",
		"starScaleInPrefab: StarScaleInEffect UISprite spriteName=BigStar",
		"_coinsRewardPrefab: JMRewardCoinsBullet UISprite",
		"floatingTextPrefab: FloatingText",
		"  textLabel: UILabel",
		"itemPrefab adsItemPrefab: AdsAppClick UISprite",
		"  Name-Label Price-Label: UILabel",
		"  App-Icon App-bookmark: UISprite",
		"gatherStatusPrefab: StageTargetGatherStatus",
		"  gatherItem{1-4}",
		"    gather1: UISprite",
		"    gatherLabel1: UILabel",
		"stageTargetBannerPrefab: StageTargetBannerText UILabel",
		"  StageTargetGatherStatus: StageTargetGatherStatus",
		"    gatherItem{1-4}",
		"      gather1: UISprite",
		"      gatherLabel1: UILabel",
		"stageFailedWindowPrefab",
		"  FailGatherStatus: StageFailGatherStatus",
		"    gatherItem{1-4}",
		"      gather1 gatherOk: UISprite",
		"      gatherLabel1: UILabel",
		"  homeButton: StageFailHomeButton UISprite",
		"  replayButton: StageFailReplayButton UISprite",
		"  playOnButton: StageFailPlayOnButton UISprite",
		"buyBoosterWindowPrefab: JMBuyBoosterWindow+",
		"  buyButton: JMBuyBoosterBuyButton UISprite",
		"DestroyEffectCube{1-6}: FruitSplitScript UISprite",
		// Effects: a sprite that goes away by itself (the ones that the code destroys are plain sprites above).
		"mushroomDowngradePrefab enemyDowngradePrefab eggyDowngradePrefab mudDowngradePrefab: UISprite DestroyMe2S",
		"borderDowngradePrefab piggyDowngradePrefab1 piggyDowngradePrefab2 downgradeFoamPrefab: UISprite DestroyMe2S",
		"destroyUFOPrefab spreadIceBreakPrefab DestroyPaoEffectPrefab DestroySandEffectPrefab: UISprite DestroyMe2S",
		"destroyFoamEffect{1-6}Prefab destroyFoamEffectNormalPrefab destroyFoamFixPrefab: UISprite DestroyMe2S",
		"bearDropEffectPrefab bowlingBallDropPrefab bowlingBreakPrefab candyPotBreakPrefab: UISprite DestroyMe2S",
		"candyPotCoverBreakPrefab{1-6} panBreakEffectPrefab panDropEffectPrefab_{1-6}: UISprite DestroyMe2S",
		"gameVictoryParticlePrefab myStarParticle1: UISprite",
		"wellDownPrefab: SpriteScaleInDownOut UISprite",
		"finalCatchPrefab: SpriteUpInDownOut UISprite",
		"diamondTipsPrefab: SpriteScaleAlphaOut UISprite",
		"outputStarPrefab: SpriteAlphaScaleOut UISprite",
		"chainDestroyPrefab cloudDestroyPrefab muskDestroyPrefab bombEffectPrefab bombPowerStarBurstPrefab: UISprite DestroyMe2S",
		"cubeDestroyStarBurstPrefab eggGrowStarPrefab soapPaoEffectPrefab: UISprite DestroyMe2S",
		"superPowerLightPrefab DestroyingEffectPrefab: UISprite DestroyMe2S",
		"starParticlePrefab stageUnlockParticlePrefab: UISprite DestroyMe",
		"gatherStarPrefab: UISprite DestroyMe2S",
	};

	// The scene. The managers come first, so that their Start runs before the views' Start. Every view is
	// active at load (their scripts set their singletons in Start); UIManager then shows view 1.
	static readonly string[] Objects = {
		"Managers: MusicManager AdBannerManager DailyBonusManager LimitTimeProductManager ScreenRotationLock",
		"  Others: SkillManager FloatingTextManager PureMVCMain",
		"IAPConnection: IAPConnection",
		"UI~Root: MyUIRoot UIManager LangManager ComboManager",
		"  Camera: Camera",
		"  Background: BackgroundPanel UISprite",
		"  Splash: BackgroundSplashSprite UISprite",
		"  MainView: MainView",
		"    blackBg!: UISprite SettingBlankButton UISPriteSizeAutoFill",
		"    Map: MapPanel StageTopGridScript",
		"      StageVector: UIGrid StageVectorDragScript UIDragObject target=Map",
		"        stage{1-N}: StageVectorClickScript UIDragObject target=Map",
		"          stageLabel: UILabel",
		"          stageBg star1 star2 star3: UISprite",
		"      playerRing: FacebookPlayerRingEffect UISprite",
		"    TopBar: UISprite UISpriteWidthAutoFill",
		"      coins: CornsLabel UILabel",
		"      diamonds: CornsLabel diamondFlag=true UILabel",
		"      currentStage: CurrentStageLabel UILabel",
		"      lives: CurrentLivesLabel UILabel JMPurchaseLifeButton",
		"      lifeTime: CurrentLifeAddTimeLabel UILabel",
		"      buyDiamonds: JMPurchaseDiamondButton UIButtonSplash",
		"        Background: UISprite",
		"      buyCoins: JMPurchaseCoinsButton UIButtonSplash",
		"        Background: UISprite",
		"      spin: SpinIconButton UISprite SpriteButtonSplash",
		"      offer=iconObj: UISprite JMPurchaseLimitOfferButton",
		"        timeLabel: UILabel",
		"      settings: SettingButton UISprite",
		"        buttons",
		"          facebook: JMSettingFacebookConnectButton+ UISprite",
		"            facebookName: JMSettingWindowFacebookNameLabel UILabel",
		"          share: FacebookShareButtonClickScript UISprite",
		"          restore: RestoreButton UISprite",
		"          removeAd: StoreRemoveIADButton UISprite",
		"          music: SettingMusicButton UISprite",
		"          sound: SettingSoundButton UISprite",
		"    StagePassPanel: StagePassPanel+",
		"      _nextStageButton: UISprite StagePassNextButton",
		"  GameView: GameView GameBackgroundColor",
		"    scoreLabel: UILabel",
		"    TopBanner: GameTopBannerView",
		"      bg: UISprite SpriteWidthAutoFill",
		"      _gatherFruit{1-4}",
		"        gather1 gatherOk: UISprite",
		"        gatherLabel1: UILabel",
		"      bossCubeTargetAnchor",
		"      targetMovesObj: UILabel",
		"      Boss: BossManager UISprite",
		"        bossLifeLabel: UILabel",
		"    BottomBanner: GameBottomBannerView",
		"      boost{1-3}: GameBoostButton boostIndex=$ UISprite",
		"        num: UILabel",
		"      brush: BrushButton UISprite",
		"    PropsPanel: GamePropsPanel+",
		"      collapseButton: GamePropsPanelCollapseButton UISprite",
		"      prop{1-5}Button: GamePropsButton propIndex=$ UISprite",
		"    combo: ComboLabel UILabel",
		"    ComboSlider: ComboSlider",
		"      FilledSprite~(ButtonBackground): UIFilledSprite",
		"  GameEngine: GameEngine",
		"    _backgroundTilePanel: UIPanel",
		"      backgroundNot: UISprite",
		"    _background1Panel: UIPanel",
		"    _backgroundPanel: UIPanel",
		"      NOTHint NOTHintDrag NOTLabel NOTLabelBg: UISprite",
		"    _gamePanel: UIPanel",
		"      Chui: ChuiScript UISprite",
		"    _powerPanel: UIPanel",
		"      backgroundNot: UISprite",
		"    GameHint: GameHint UISprite",
		"    _gameParticleObjs",
		"    fishObject: UISprite",
		"    _fruitsNumDraggedLabel: UILabel",
		"    _fruitNumDraggedBgSprite: UISprite",
		"    bombButton brushButton",
		"      Background: UISlicedSprite",
		"      Foreground: UISprite",
		"  StageView",
		"    mask: UISprite PopWindowMaskSprite",
		"    StageDescPanel: StageDescPanel+",
		"    StageTargetBannerText: StageTargetBannerText UILabel",
		"    StageTarget: StageTargetObj StageTargetGatherObj",
		"      gatherObj bossObj: UISprite",
		"    BoosterPanel: JMBoosterPanel",
		"      booster{1-4}=booster{1-4}Script: JMBoosterItemScript bIndex=$",
		"        background numIcon duihao: UISprite",
		"    LeaderPanel: GameOverLeaderPanel",
		"      grid: UIGrid",
		"    PlayButton: GameOverPlayAgainButton UISprite",
		"  MessageWindow: MessageWindow",
		"    diamondShopWindow!: JMPurchaseWindow",
		"      PurchaseItem{2-7}",
		"        button: JMPurchaseCoinsItemScript UISprite",
		"      buyButton: JMPurchaseBuyButton UISprite",
		"      close: JMPurchaseDiamondCloseButton UISprite",
		"      Display",
		"        PurchaseCloseButton: PurchaseCloseButton UISprite",
		"      store: StoreEnableButton UISprite",
		"      removeAd: PurchaseCoinsButtonKing _purchaseType=REMOVE_AD UISprite PurchaseCoinsButtonFruitSplash",
		"      back: StoreBackButton UISprite",
		"    coinShopWindow!: JMPurchaseCoinsWindow",
		"      PurchaseItem{1-6}",
		"        button: JMPurchaseCItemScript UISprite",
		"      buyButton: JMPurchaseCBuyButton UISprite",
		"      close: JMPurchaseCoinsCloseButton UISprite",
		"    lifeWindow!",
		"      refillDiamonds: JMPurchaseLifeRefillButton useCash=true UISprite",
		"      refillCoins: JMPurchaseLifeRefillButton useCash=false UISprite",
		"      moreLives: JMIncreaseMaxLive UISprite",
		"      lives: CurrentLivesLabel UILabel",
		"      lifeTime: CurrentLifeAddTimeLabel UILabel",
		"    purchaseBoosterWindow!",
		"      priceLabel: UILabel",
		"      close: BuyBoosterWindowClose UISprite",
		"    boostTrainingWindow!",
		"      close: TrainingBoosterClose UISprite",
		"    boostUnlockWindow!",
		"      close: JMBoosterUnlockCloseButton UISprite",
		"    dailyBonusWindow!",
		"      item{1-15}: JMDailyBonusItemScript",
		"        Amount-Label day-Label buttonText: UILabel",
		"        background buttonBg icon hand claimed: UISprite",
		"      claim: JMDailyBonusClaimButton UISprite",
		"      close: JMDailyBonusCloseButton UISprite",
		"    bonusFlashWindow!",
		"      rays: UISprite RotateMyself",
		"      icon: UISprite",
		"      label: UILabel",
		"    facebookMessageWindow!",
		"      close: JMMessageCloseButton UISprite",
		"    miikWindow!",
		"      close: SpinWindowCloseButton UISprite",
		"    pauseWindow!",
		"    dialogWindow!",
		"      label: UILabel",
		"      playAgain: GameOverPlayAgainButton UISprite",
		"    warningWindow!",
		"      label: UILabel",
		"      blank: MessageWindowBlankClick UISprite",
		"    touchToUseWindow!",
		"    trainingBanner!: JMTrainingWindowBlankClick UISprite",
		"      label: UILabel",
	};

	/// <summary>
	/// Order matters: prefabs, scene, "+" children, then wiring, then the stage layout. For the
	/// layout, stage 22 (i = 21) lands on page 21/16 = 1 and column 21%4 = 1, so x = 640 + 140 -
	/// 210 = 570; its row is 21%16/4 = 1, so y = 240 - 160 = 80.
	/// </summary>
	public static void Build(int stages)
	{
		// Must come before the Add calls, because Add expands "{1-N}" with this value.
		stageCount = stages;
		// Paired with Engine.EndLoad as the last step of Build, so everything made in between
		// falls inside that load.
		Engine.BeginLoad();
		PrefabRoot = new GameObject("Prefabs");
		// Prefabs go first, so their names are in named before the scene table runs. This lets
		// Transform field=value lookups and Wire's fallback reach them.
		Add(Prefabs, PrefabRoot.transform);
		Engine.MakePrefab(PrefabRoot);
		// A null parent makes each depth-0 line of the scene table a top-level object.
		Add(Objects, null);
		// Runs after both tables, so Find sees every declared child and only fields with no
		// matching object get a new child.
		foreach (string[] p in plusFields)
			AddFieldChildren(p);
		// Wiring waits until every object exists, because a field may name an object that appears
		// later in the table. The ToArray copy is what gets iterated.
		foreach (Component c in components.ToArray())
			Wire(c);
		// the map's five pages of 640 px (StageTopGridScript), 16 stages a page in 4 rows of 4
		for (int i = 0; i < stages; i++)
			named["stage" + (i + 1)][0].transform.localPosition = new Vector3(i / 16 * 640 + i % 4 * 140 - 210, 240 - i % 16 / 4 * 160, 0);
		Engine.EndLoad();
	}

	// Objects of the table, under parent (null: at the top).
	static void Add(string[] lines, Transform parent)
	{
		// levels[d] holds the objects made by the latest line at depth d. A deeper line makes its
		// objects under each of them, so "gatherItem{1-4}" followed by an indented "gather1:
		// UISprite" gives four gather1 objects, one per gatherItem.
		List<List<GameObject>> levels = new List<List<GameObject>>();
		foreach (string line in lines)
		{
			// Two spaces per level: "    gather1" has depth 2. A line more than one level deeper
			// than the previous line indexes past the end of levels, and the list throws.
			int depth = (line.Length - line.TrimStart().Length) / 2;
			// The names come before the colon and the spec after it. A line without a colon, such
			// as "stageFailedWindowPrefab", gets an empty spec and a plain object.
			string[] parts = line.Trim().Split(':');
			List<GameObject> made = new List<GameObject>();
			foreach (GameObject p in depth == 0 ? new List<GameObject> { null } : levels[depth - 1])
			{
				foreach (string name in parts[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					// Only the first "{a-b}" in a name is matched. For
					// "booster{1-4}=booster{1-4}Script", Replace swaps every copy of that text,
					// giving "booster2=booster2Script".
					Match m = Regex.Match(name, @"\{(\d+)-(\w+)\}");
					int first = m.Success ? int.Parse(m.Groups[1].Value) : 0;
					// Without a range, first and last are both 0, so the loop runs once with the
					// name unchanged. A range end other than "N" must be digits, or int.Parse
					// throws.
					int last = !m.Success ? 0 : m.Groups[2].Value == "N" ? stageCount : int.Parse(m.Groups[2].Value);
					for (int i = first; i <= last; i++)
					{
						// "$" becomes the range number across the whole spec, so "boost{1-3}:
						// GameBoostButton boostIndex=$" sets boostIndex=2 on boost2.
						string spec = parts.Length > 1 ? parts[1].Replace("$", i.ToString()) : "";
						made.Add(Make(m.Success ? name.Replace(m.Value, i.ToString()) : name, spec, p != null ? p.transform : parent));
					}
				}
			}
			// Drops the levels deeper than this line, so a later, deeper line attaches under this
			// line's objects and not under those of an older sibling.
			if (levels.Count > depth)
				levels.RemoveRange(depth, levels.Count - depth);
			levels.Add(made);
		}
	}

	static GameObject Make(string name, string spec, Transform parent)
	{
		// Checked before the "!" is trimmed from the name below.
		bool inactive = name.EndsWith("!");
		// "offer=iconObj" gives an object named "offer" that is filed under both "iconObj" and
		// "offer". "UI~Root" becomes "UI Root".
		string[] alias = name.TrimEnd('!').Replace('~', ' ').Split('=');
		GameObject go = new GameObject(alias[0]);
		if (parent != null)
			go.transform.parent = parent;
		// The wire name is always registered. The object name is added only when it differs, so a
		// plain name goes into its list once.
		Remember(alias[alias.Length - 1], go);
		if (alias.Length > 1)
			Remember(alias[0], go);
		List<Component> comps = new List<Component>();
		// Tokens are handled left to right, so field=value reaches only the components listed
		// before it on the line. "volutionInFlag=true" sets CubeVolutionObj, not the UISprite
		// after it.
		foreach (string token in spec.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (token.Contains("="))
			{
				string[] kv = token.Split('=');
				foreach (Component c in comps)
				{
					// GetField(string) finds public fields only. A component without the field is
					// left untouched, so one setting can apply to several components.
					FieldInfo f = c.GetType().GetField(kv[0]);
					if (f != null)
						f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1]) : f.FieldType == typeof(Transform)
							? named[kv[1]][0].transform : Convert.ChangeType(kv[1], f.FieldType));
				}
				continue;
			}
			// A trailing "+" is dropped for the lookup but checked again below.
			Type t = FindType(token.TrimEnd('+'));
			if (t == null)
			{
				// An unknown class is logged and skipped. The object is still made, with the rest
				// of its components.
				Debug.Log("Scene: no class " + token.TrimEnd('+') + " yet (on " + name + ")");
				continue;
			}
			Component comp = go.AddComponent(t);
			comps.Add(comp);
			// Recorded for Wire, which fills the component's empty public fields later.
			components.Add(comp);
			if (token.EndsWith("+"))
				plusFields.Add(new string[] { alias[0], t.Name });
		}
		// The object is made inactive only after all its components and field values are in place.
		if (inactive)
			go.SetActive(false);
		return go;
	}

	static void Remember(string name, GameObject go)
	{
		List<GameObject> list;
		// Duplicates are kept. Each object made with a name is appended, in creation order.
		if (!named.TryGetValue(name, out list))
			named[name] = list = new List<GameObject>();
		list.Add(go);
	}

	public static Type FindType(string name)
	{
		// The game's own assembly is searched first, then UnityEngine, then the assembly holding
		// UIWidget. The first match wins, and null comes back when none has the name.
		Type t = typeof(GameEngine).Assembly.GetType(name);
		if (t == null)
			t = typeof(GameObject).Assembly.GetType("UnityEngine." + name);
		if (t == null)
			t = typeof(UIWidget).Assembly.GetType(name);
		return t;
	}

	// "Type+": a child for each still empty public widget or GameObject field, as the inspector has it.
	static void AddFieldChildren(string[] objAndType)
	{
		foreach (GameObject go in named[objAndType[0]])
		{
			// The component of the recorded type on each object of that name.
			Component c = go.GetComponent(FindType(objAndType[1]));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Only fields of a UIWidget type or of type GameObject get a child.
				bool widget = typeof(UIWidget).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject);
				// Fields that are already set are skipped, as are prefab references and fields
				// that already have a descendant of their name (case ignored). StagePassPanel's
				// declared "_nextStageButton" therefore blocks a second child of that name.
				if (!widget || f.GetValue(c) != null || f.Name.EndsWith("Prefab") || Find(go.transform, f.Name) != null)
					continue;
				GameObject child = new GameObject(f.Name);
				child.transform.parent = go.transform;
				// A GameObject field's child gets a UISprite; a widget field's child gets the
				// field's own type. The field itself is left empty here, and Wire fills it later
				// because the child now matches its name.
				components.Add(child.AddComponent(f.FieldType == typeof(GameObject) ? typeof(UISprite) : f.FieldType));
			}
		}
	}

	// The inspector's references: an empty public field gets the object of its name (the case aside), looked
	// for under the component first, then in the whole scene and the prefabs; a field of one of the game's
	// component types with no object of its name gets the nearest such component above. An array gets the
	// components of its element type under the object of its name (or under the component).
	static void Wire(Component c)
	{
		// Only the game's own scripts are wired. Unity and NGUI components keep whatever they were
		// given.
		if (c.GetType().Assembly != typeof(GameEngine).Assembly)
			return;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A value from field=value or from the class's own initialiser is kept. Value-type
			// fields are never null, so they always stop here.
			if (f.GetValue(c) != null)
				continue;
			Type t = f.FieldType;
			// Sounds and fonts have no object to point at, so they get blank art instead.
			if (t == typeof(AudioClip) || t == typeof(UIFont))
			{
				f.SetValue(c, Art(t, f.Name));
				continue;
			}
			// Array fields of a component type are filled with components (see Items), not by name
			// lookup.
			if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
			{
				f.SetValue(c, Items(c.transform, f.Name, t.GetElementType()));
				continue;
			}
			// Any other reference type, such as a string or a list, stays empty.
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
				continue;
			// A descendant of the component's object is tried first, so a panel's own "Background"
			// wins over one elsewhere in the scene.
			Transform found = Find(c.transform, f.Name);
			List<GameObject> list;
			// The fallback is the first object of that name anywhere, which is the prefab when one
			// shares the name.
			if (found == null && named.TryGetValue(f.Name, out list))
				found = list[0].transform;
			// Only for field types from the game's assembly. The climb starts at the parent, so
			// the component's own object is never taken, and it stops at the first ancestor that
			// has the type.
			for (Transform up = c.transform.parent; found == null && up != null && t.Assembly == c.GetType().Assembly; up = up.parent)
			{
				if (up.GetComponent(t) != null)
					found = up;
			}
			if (found != null)
				f.SetValue(c, t == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(t));
		}
	}

	// An array's items: the children of the object of the field's name, or else everything under the component.
	static Array Items(Transform owner, string field, Type type)
	{
		// The holder is a descendant named after the array field.
		Transform holder = Find(owner, field);
		List<Transform> scan = new List<Transform>();
		// Only the holder's direct children are taken, in child order.
		for (int i = 0; holder != null && i < holder.childCount; i++)
			scan.Add(holder.GetChild(i));
		if (holder == null)
			scan.AddRange(Engine.Walk(owner));
		List<Component> items = new List<Component>();
		foreach (Transform d in scan)
		{
			Component item = d.gameObject.GetComponent(type);
			// The owner itself is left out even if Walk yields it, so a script does not list its
			// own object.
			if (item != null && d != owner)
				items.Add(item);
		}
		// A typed array of the element type is built, because a Component[] could not be assigned
		// to a field such as UISprite[].
		Array a = Array.CreateInstance(type, items.Count);
		for (int i = 0; i < items.Count; i++)
			a.SetValue(items[i], i);
		return a;
	}

	// Blank art: a sound clip by its name, or the one font.
	static object Art(Type t, string name)
	{
		if (t == typeof(AudioClip))
		{
			AudioClip clip = new AudioClip();
			// The clip's name is the field's name, and that is the name Program's "show" prints
			// for a playing sound.
			clip.name = name;
			return clip;
		}
		List<GameObject> list;
		// The font is made once, on first need, and then shared. It sits under PrefabRoot, so
		// IsPrefab marks it and Program's Active skips it.
		if (!named.TryGetValue("Font", out list))
		{
			GameObject font = new GameObject("Font");
			font.transform.parent = PrefabRoot.transform;
			font.AddComponent(typeof(UIFont));
			Remember("Font", font);
			list = named["Font"];
		}
		return list[0].GetComponent(typeof(UIFont));
	}

	// A descendant of t by name (the case aside, as field names start small).
	public static Transform Find(Transform t, string name)
	{
		// The first match in Walk's order is returned. t itself never counts, and null comes back
		// when nothing matches.
		foreach (Transform d in Engine.Walk(t))
		{
			if (d != t && string.Equals(d.name, name, StringComparison.OrdinalIgnoreCase))
				return d;
		}
		return null;
	}

	public static bool IsPrefab(GameObject go)
	{
		Transform t = go.transform;
		// Climbs to the top of the hierarchy, so anything nested at any depth under the prefab
		// root counts.
		while (t.parent != null)
			t = t.parent;
		return t == PrefabRoot.transform;
	}

	public static IEnumerable<GameObject> AllObjects()
	{
		// Iterates a copy of the roots, so the lazy enumeration survives roots being added while a
		// caller is still looping. Inactive objects and prefabs are yielded too, and callers such
		// as Program's Active filter them.
		foreach (GameObject root in Engine.Roots.ToArray())
		{
			foreach (Transform t in Engine.Walk(root.transform))
				yield return t.gameObject;
		}
	}
}
