/*
 * Holds the board size, scene and prefab references, Inspector settings and the many flags and
 * counters that the other GameEngine parts read and write, plus Awake and a few cell queries.
 * Awake stores the component in the static _instance, so that static is set only once Awake has
 * run. The cell queries first check the coordinates against row and colum and return false or an
 * empty string outside the board, then read one of two parallel views of a cell: _data and
 * _cubeData, filled when a cube comes to rest, or cubesTypeReflection and cubesScriptReflection.
 * ShowGameText, ResetPurchaseRecords and NotifySuperPowerBlockPos pass their work to other
 * components.
 */
using System;
using System.Collections;
using UnityEngine;

// The fields, constants and small queries of GameEngine that the other parts use.
public partial class GameEngine : MonoBehaviour
{
	public const int VIEW_WINDOW_MOVE_INIT_SPEED = 100;	// starting speed of a view window move (then clamped 100..240)
	public const int DIMAOND_TIPS_FRAME_GAP_TOTAL = 60;	// frames between diamond tips
	public const int PENDING_CHECK_FRAME_GAP = 25;	// frames before the no-move check
	public const int BLOCKS_8 = 8;	// mushroom 1 ... 4 are cube types 8 ... 11
	public const int BLOCKS_9 = 9;
	public const int BLOCKS_10 = 10;
	public const int BLOCKS_11 = 11;
	public const int BLOCKS_POWER_COLUM = 12;	// column power a match of 5 or 6 blocks gives (DoElimination)
	public const int BLOCKS_POWER_BOMB3 = 13;	// 3x3 bomb power a match of 7 or 8 blocks gives (DoElimination)
	public const float FRAME_ARROW_ALPHA_MIN = 0.2f;	// lowest alpha of a blinking arrow
	public const float FRAME_ARROW_ALPHA_STEP = 1.2f;	// alpha change per second of a blinking arrow (AlphaSplashScript): 0.5 s from 0.8 to 0.2
	public const float MAX_DRAG_OFF = 30f;	// boss bullet starts this far below the boss anchor

	/// <summary>
	/// Set by Awake; if a second GameEngine woke, it would replace the first here.
	/// </summary>
	static GameEngine _instance;

	// Board layout: a cube tile is 80x80 (GameCubeBackground divides positions by 80).
	public float tileWidth = 80f;
	public float tileHeight = 80f;
	/// <summary>
	/// The board arrays are indexed [row, colum]: every bounds check below compares the first
	/// coordinate (xCo) with row and the second (yCo) with colum.
	/// </summary>
	public int row;
	public int colum;
	public int _cubeTypeCount;

	// Scene objects
	public UIPanel _gamePanel;
	public UIPanel _backgroundPanel;
	public UIPanel _backgroundTilePanel;
	public UIPanel _background1Panel;
	public UIPanel _powerPanel;
	public GameObject _gameParticleObjs;
	public GameObject fishObject;
	public GameObject bombButton;
	public GameObject brushButton;
	public UILabel _fruitsNumDraggedLabel;
	public UISprite _fruitNumDraggedBgSprite;

	// Prefabs
	public GameObject cubePrefab;
	public GameObject cubeTestPrefab;
	public GameObject cubeBackgroundPrefab;
	public GameObject cubeFramePrefab;
	public GameObject cubePowerPrefab;
	public GameObject cubePowerPiecePrefab;
	public GameObject cubeIcePowerPiecePrefab;
	public GameObject kingCubePowerPiecePrefab;
	public GameObject magicPowerPiecePrefab;
	public GameObject superPowerPiecePrefab;
	public GameObject cubePowerGenBulletPrefab;
	public GameObject victorySpritePrefab;
	public GameObject gameTextLabelPrefab;	// a UILabel with LabelUpInDownOut, for ShowGameText
	public GameObject gameVictoryParticlePrefab;
	public GameObject myStarParticle1;
	public GameObject wellDownPrefab;
	public GameObject finalCatchPrefab;
	public GameObject starScaleInPrefab;
	public GameObject outputStarPrefab;
	public GameObject diamondTipsPrefab;
	public GameObject volutionInPrefab;
	public GameObject volutionOutPrefab;
	public GameObject volutionCirclePrefab;
	public GameObject fishPowerPrefab_4_1;
	public GameObject fishPowerPrefab_4_2;
	public GameObject fishPowerPrefab_4_2_1;
	public GameObject fishPowerPrefab_4_2_2;
	public GameObject fishPowerPrefab_4_3;
	public GameObject fishPowerPrefab_4_4;
	public GameObject fishPowerPrefab_4_5;
	public GameObject fishPowerPrefab_5_1;
	public GameObject fishPowerPrefab_5_2;
	public GameObject fishPowerPrefab_5_3;
	public GameObject fishPowerPrefab_5_4;
	public GameObject fishPowerPrefab_c_1;
	public GameObject gatherGeneralBulletPrefab;
	public GameObject gatherGeneralSpriteBulletPrefab;
	public GameObject gatherCandyBulletPrefab;
	public GameObject splashBulletPrefab;
	public GameObject booster2Prefab;
	public GameObject boost3BulletPrefab;
	public GameObject props1Prefab;	// Props1Script, the cat
	public GameObject props5Prefab;	// Props5Script, the egg
	public GameObject prop3BulletPrefab;
	public GameObject bossBulletPrefab;
	public GameObject mudBulletPrefab;
	public GameObject honeyBulletPrefab;
	public GameObject pumpkinBulletPrefab;
	public GameObject piggyBulletPrefab;
	public GameObject ballBulletPrefab;
	public GameObject eggyBulletPrefab;
	public GameObject spreadIceBulletPrefab;
	public GameObject spreadIceBreakPrefab;
	public GameObject mudDowngradePrefab;
	public GameObject borderDowngradePrefab;
	public GameObject mushroomDowngradePrefab;
	public GameObject eggyDowngradePrefab;
	public GameObject enemyDowngradePrefab;
	public GameObject piggyDowngradePrefab1;
	public GameObject piggyDowngradePrefab2;
	public GameObject downgradeFoamPrefab;
	public GameObject DestroySandEffectPrefab;
	public GameObject DestroyPaoEffectPrefab;
	public GameObject destroyUFOPrefab;
	public GameObject destroyFoamEffectNormalPrefab;
	public GameObject destroyFoamEffect1Prefab;
	public GameObject destroyFoamEffect2Prefab;
	public GameObject destroyFoamEffect3Prefab;
	public GameObject destroyFoamEffect4Prefab;
	public GameObject destroyFoamEffect5Prefab;
	public GameObject destroyFoamEffect6Prefab;
	public GameObject destroyFoamFixPrefab;
	public GameObject candyPotBreakPrefab;
	public GameObject candyPotCoverBreakPrefab1;
	public GameObject candyPotCoverBreakPrefab2;
	public GameObject candyPotCoverBreakPrefab3;
	public GameObject candyPotCoverBreakPrefab4;
	public GameObject candyPotCoverBreakPrefab5;
	public GameObject candyPotCoverBreakPrefab6;
	public GameObject bowlingBallDropPrefab;
	public GameObject bowlingBreakPrefab;
	public GameObject panDropEffectPrefab_1;
	public GameObject panDropEffectPrefab_2;
	public GameObject panDropEffectPrefab_3;
	public GameObject panDropEffectPrefab_4;
	public GameObject panDropEffectPrefab_5;
	public GameObject panDropEffectPrefab_6;
	public GameObject panBreakEffectPrefab;
	public GameObject bearDropEffectPrefab;

	// Inspector settings
	public float _cubeMoveSpeed = 1000f;	// pixels per second; a swap runs at 0.38 of it (about 0.2 s a tile)
	public float updateInterval = 0.5f;	// seconds between frame-rate samples
	public bool PowerTipsFlashWhiteFlag = true;	// power tips blink with PowerTipsFrameIndex
	public bool _userCubesReflection = true;	// true: the neighbour checks read cubesScriptReflection (GrowHoneyPotWithTarget and GrowPumpkinWithTarget work only so)
	public int tileBgType = 1;
	public bool displayTileBgBorder = true;
	public bool displayTileBgShadow = true;
	public Color tileBorderColor = Color.white;
	public bool testCube = false;
	public bool timeMode = false;

	// Board state
	int[,] _data;
	/// <summary>
	/// The GameObject at rest on each cell. CubeAtPosition sets it together with _data, and
	/// ISDestroying and SwitchFinished read it.
	/// </summary>
	GameObject[,] _cubeData;
	/// <summary>
	/// A second view of the board. IsCubeChained trusts the script entry only where the type entry
	/// is above zero, and FallOneLevel treats a null script entry as an empty cell.
	/// </summary>
	int[,] cubesTypeReflection;
	GameCube[,] cubesScriptReflection;
	/// <summary>
	/// Every cube GameObject on the board. HaveDestroyingCubes scans it, and GameDestroy destroys
	/// each entry and clears the list. Each entry is expected to carry a GameCube component, since
	/// both scans cast without a null check.
	/// </summary>
	ArrayList allCubes = new ArrayList();
	ArrayList fallingCubes = new ArrayList();
	Queue birthQueue = new Queue();
	int birthQueueIndex;
	GameObject[,] _backgroundBlock;
	GameObject[,] _backgroundBlockObjs;
	GameObject[,] _backgroundFrameArrow;
	GameObject[,] _backgroundFrameBorderRight;
	GameObject[,] _backgroundFrameBorderBottom;
	GameObject[,] _backgroundFrameColor;
	GameObject[,] _backgroundFrameVolutionIn;
	GameObject[,] _backgroundFrameVolutionOut;
	GameObject[,] _backgroundFrameSand;
	GameObject[,] _backgroundFramePao;
	bool[,] backgroundBlockDestroyFlag;
	bool[,] _backgroundFrameBorderBottomDestroyFlag;
	bool[,] _backgroundFrameBorderRightDestroyFlag;
	UISprite[,] _backgroundShadowBlock;
	bool[] shadowRowFlag;
	bool[] shadowColumFlag;
	UISprite[] diamondTipsSprites;

	// Game state
	int _gameState;
	int _gameInitIndexX;
	int _gameInitIndexY;
	int _gameInitFrameIndex;
	bool gameInitFinished;
	bool _newGameFlag;
	bool _gamePlaying;
	bool _gamePause;
	bool _timeBonus;
	DateTime _gameStartTime;
	bool _userPlayedThisRound;
	bool _videoAdsBonusFlag;
	bool _output2Flag;
	int totalJewels;
	int matchCombo;
	int scoreFactor = 1;
	int magicFactor = 1;
	DateTime lastMatchTime;
	bool escPressed;
	float timeleft;
	int frames;
	int currentFrameRate;

	// Pending checks
	bool _pendingCheckIfCanSwitch;
	int _pendingCheckFrameIndex;
	bool _pendingCheckEmpty;
	int _pendingCheckEmptyFrameIndex;
	bool _pendingCheckFruitsMoveFlag;
	int _pendingCheckFruitsFrameIndex;
	bool _checkFruitsMovingFlag;
	bool _checkTraningPending;
	int _checkTraningPendingFrameIndex;
	bool _pendingGameLose;
	bool _pendingGameVictory;
	bool _gamePendingV;
	int _pendingFrameCount;
	bool _loseAnimingFlag;
	bool victoryAnimingFlag;
	bool _victoryDialogAniming;
	GameObject particleObj1;
	GameObject particleObj2;

	// Reshuffle
	bool _gameReinitFlaging;
	int _gameReinitFrameIndex;
	int _gameReinitX;
	int _gameReinitY;
	bool _gameNewReinitFlaging;
	int _gameNewReinitFrameIndex;
	int reinitTryTimes;

	// Press, drag and swap
	int _pressedCubeX = -1;
	int _pressedCubeY = -1;
	int _draggedCubeX;
	int _draggedCubeY;
	bool _userDragFlag;
	bool _userDragMatched;
	bool _switching;
	bool _switchingPass;
	int _switchingCount;
	int _switchingCube1X;
	int _switchingCube1Y;
	int _switchingCube2X;
	int _switchingCube2Y;
	public bool ChuiMode;
	public int ChuiX = -1;	// -1: the first press only places the hammer
	public int ChuiY = -1;

	// Destroying
	bool destroyingCubesFlag;
	int destroyingCubesFrameIndex;
	int destroyingCubesLastIndex;
	DateTime destroyingTime;
	bool destroyCubeCurrentFrameFlag;

	// Hint
	int hintX;
	int hintY;
	int hintX1;
	int hintY1;
	int hintX2;
	int hintY2;
	int hintDirection;
	int hintCubeType;
	bool _hintValid;

	// Tall stages
	int _currentWindowStartRow;
	bool _viewWindowSlipping;
	int viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
	Vector3 _orignalPosition;

	// Powers and effects
	int _powerTipsFrameIndex;
	bool powerAnimingFlag;
	int _powerFlyNum;
	int _powerGenNum;
	GameObject cubePowerObj;
	int _cubePower;
	int _cubePowerX;
	int _cubePowerY;
	int _cubePower1Direction;
	bool _powerCubesCombine;
	int _powerCubeType1;
	int _powerCubeType2;
	GameCube _powerCubeScript1;
	GameCube _powerCubeScript2;
	GameObject _superBombTargetCube;
	int _superBombTargetCubeType;
	int _superBombTargetPowerType = -1;
	GameCube _superTargetCubeScript;
	bool _superPowerFlag;
	int _superPowerFrameIndex;
	int _5PowerCubeType;
	int _5PowerX;
	int _5PowerY;
	int disType;
	int fishPowerDisplayCount;
	bool fishPowerDisplaying;
	int fishPower5BulletNum;
	int fpx1;
	int fpx2;
	int fpx3;
	int fpx4;
	int fpx5;
	int fpy1;
	int fpy2;
	int fpy3;
	int fpy4;
	int fpy5;
	bool _splashTime;
	int _splashTimeIndex;
	int _splashMaxStep;
	int splashBulletNum;
	bool _boostAttackingFlag;
	int flyingBossBullet;
	int flyingPropsNum;
	int flyingCubePowerCount;
	int flyingGatherBulletNum;
	int flyingGatherBulletSpriteNum;
	int _eggFlyingNum;
	int _flyingBeansNum;
	int _flyingHoneyNum;
	int _flyingMudNum;
	int _moveMuskNum;
	int _cubeArrowMovingNum;
	int _cubeColorChangingNum;
	int _cubeColorTypeChangingNum;
	bool _bugDestroyed;
	bool _spreadIceDestroyed;
	GameCube _lastEggScript;
	bool stage2PowerFlag;
	bool stage3PowerFlag;

	// Stage goals
	int gatherType1;
	int gatherType2;
	int gatherType3;
	int gatherType4;
	int _nextDiamondPos;
	int _currentDiamondNum;
	int _leftDiamondNum;
	int diamondTipsFrameIndex;
	int diamondTipsNum;
	GameObject _trappedFruit1;
	GameObject _trappedFruit2;
	int _trappedFruit1Type;
	int _trappedFruit2Type;
	bool _trapped1FruitSelected;
	bool _trapped2FruitSelected;
	bool _stageBomb1Flag;
	bool _stageBomb2Flag;
	bool _stageBomb3Flag;
	bool _stageBomb5Flag;
	int _stageBomb1CounterBase;
	int _stageBomb2CounterBase;
	int _stageBomb3CounterBase;
	int _stageBomb5CounterBase;

	// Drag-select mode
	int _selectedJewels;
	int _selectedJewelType;
	int _lastDragX;
	int _lastDragY;
	int shadowDirect;
	int lastShadowDirect;
	int shadowPowerSelectedNum;
	int powerAmtType1;
	int powerAmtType2;
	int powerAmtType3;
	int powerAmtType4;
	int powerAmtType5;

	/// <summary>
	/// Unity runs Awake when the object loads, before any Start, so components that read the
	/// instance in their own Start find it already set.
	/// </summary>
	void Awake()
	{
		_instance = this;
	}

	public UIPanel GamePanel
	{
		get { return _gamePanel; }
	}

	public bool DestroyingCubes
	{
		get { return destroyingCubesFlag; }
	}

	public int PowerTipsFrameIndex
	{
		get { return _powerTipsFrameIndex; }
	}

	public bool IsGamePause()
	{
		return _gamePause;
	}

	/// <summary>
	/// The checks run in order. Outside the board gives false. A cell marked -1 gives true even
	/// when it holds no object. An empty cell gives false. Otherwise the cube's own IsDestroying
	/// decides. Example: for (3,4) with _data at -1, it returns true without reading _cubeData.
	/// </summary>
	public bool ISDestroying(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return false;
		}
		// NotifyDestroying marks a cell that is being cleared with -1
		if (_data[xCo, yCo] == -1)
		{
			return true;
		}
		if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		return (_cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube).IsDestroying();
	}

	public bool IsCubeChained(int xCo, int yCo)
	{
		// Out-of-board coordinates give false, so callers may probe neighbours of edge cells
		// without their own bounds checks.
		if (xCo < 0 || xCo >= row) return false;
		if (yCo < 0 || yCo >= colum) return false;
		// A type entry of zero or below counts as no cube, so a script reference left in that slot
		// is ignored.
		if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
		{
			return cubesScriptReflection[xCo, yCo].IsChained();
		}
		return false;
	}

	// A reshuffle moves cubes to other cells: locked and covered ones stay.
	public bool IsCubeCanReinit(GameCube cube)
	{
		// A null cube gives false before any member is called. A cube may move only when it is
		// neither marked as non-reinit nor musked.
		return cube != null && !cube.IsNonCanReinitCube() && !cube.IsMusked();
	}

	/// <summary>
	/// Returns true at the first destroying cube it meets; an empty allCubes gives false.
	/// </summary>
	public bool HaveDestroyingCubes()
	{
		foreach (GameObject gbj in allCubes)
		{
			GameCube gameCube = gbj.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsDestroying())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A debug aid: it logs the cell and type of each destroying cube and changes no state.
	/// </summary>
	public void TestHaveDestroyingCubes()
	{
		foreach (GameObject gbj in allCubes)
		{
			GameCube gameCube = gbj.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsDestroying())
			{
				Debug.Log(" TestHaveDestroyingCubes [" + gameCube.GetCOX() + "," + gameCube.GetCOY() + "] type=" + gameCube.GetCubeType());
			}
		}
	}

	/// <summary>
	/// A debug string for one cell. It gives an empty string when the reflection arrays are not
	/// built yet or the cell is off the board.
	/// </summary>
	public string CubeReflectionTest(int xCo, int yCo)
	{
		if (cubesTypeReflection == null || xCo < 0 || xCo >= row || yCo < 0 || yCo >= colum)
		{
			return "";
		}
		GameCube cube = cubesScriptReflection[xCo, yCo];
		if (cube == null)
		{
			// A type with no script gives "type:N", e.g. "0:N" for an empty slot.
			return cubesTypeReflection[xCo, yCo] + ":N";
		}
		// Otherwise it gives the reflected type, then the cube's own type and coordinates, e.g.
		// "3:3[2,5]". A mismatch between the cell asked for and the bracketed coordinates shows a
		// reflection entry that no longer matches its cube.
		return cubesTypeReflection[xCo, yCo] + ":" + cube.GetCubeType() + "[" + cube.GetCOX() + "," + cube.GetCOY() + "]";
	}

	// A line of text ("+5 Moves", "Output x2") that comes in over the board and fades out, as the combo texts do.
	public void ShowGameText(string text)
	{
		GameObject go = GameObject.Instantiate(gameTextLabelPrefab) as GameObject;
		// Unity keeps the world transform when a parent is set, which changes localScale, so the
		// next line puts the prefab back to unit scale inside the power panel.
		go.transform.parent = _powerPanel.transform;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		// Subtracting the panel's own local position cancels it out. With an unscaled panel, the
		// label always lands at (320, 420) in the panel's parent space, wherever the panel has
		// been moved.
		go.transform.localPosition = new Vector3(320f - _powerPanel.transform.localPosition.x, 420f - _powerPanel.transform.localPosition.y, -10f);
		LabelUpInDownOut label = go.GetComponent(typeof(LabelUpInDownOut)) as LabelUpInDownOut;
		// The label component takes the text and timing values; the animation itself is left to
		// LabelUpInDownOut.
		label.LabelText = text;
		label.Depth = 35;
		label.InYOffsetPos = 80;
		label.LastTime = 0.8f;
	}

	// Bought boosters go with the coins and diamonds.
	public void ResetPurchaseRecords()
	{
		// The booster data lives in the bottom banner singleton; this method only forwards the
		// reset to it.
		GameBottomBannerView.GetInstance().ResetBoostData();
	}

	// Stage 5 teaches the super block: its birth moves the training on once the board is still.
	public void NotifySuperPowerBlockPos(int xCo, int yCo)
	{
		// The coordinates go only to the log; the training check itself takes no position.
		Debug.Log("NotifySuperPowerBlockPos [" + xCo + "," + yCo + "]");
		CheckTrainingPending();
	}
}
