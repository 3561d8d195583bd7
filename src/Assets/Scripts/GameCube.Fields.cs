using UnityEngine;

// The fields, constants and the cube-type checks of GameCube that the other parts use.
// _type holds the cube code of the stage data (see StageManager.Background*): 1-7 fruit, 8-12 mushroom 1-5,
// 24-26 enemy, 27 bug, 32-35 egg, 36-38 flower, 60-63 pumpkin, 64 diamond, 65 pig, 87-89 honey pot,
// 96-98 cloud wall, 111/136/161/186 bomb fruits, 666-701 foam (colour 1-6 x level 1-6), 702-713 fixed foam,
// 714 washer, 715 soap, 717-720 candy box, 721-744 candy pot (colour 1-6 x level 1-4), 745 ball, 746 ball spot,
// 747-749 piggy, 750-751 UFO, 753-758/788 hat, 759/790 windmill, 760-762 eggy, 764 eggy pot,
// 765-768 bowling, 769-772 pan, 773-776 bear (base, right, top, top-right as StageManager orders them), 780-785 foam.
public partial class GameCube : MonoBehaviour
{
	const int BALL_SPOT_SCALE_5 = 20;	// half a shake cycle of a trapped fruit or honey
	const float SNIFF_SHAKE_SCALE_STEP = 0.005f;	// squash per frame of that shake
	const float BALL_SPOT_SCALE_TWEEN_TIME = 0.5f;	// one pulse of the ball spot fire
	const float BOMB_LABEL_ALPHA_STEP = 0.1f;	// bomb counter label fade per frame
	const int MUSK_MOVE_FRAME_NORMAL = 26;	// frames of a musk move; its flip turns 180 degrees over them
	const int BEAR_SHAKE_FRAME_COUNT = 90;	// frames of a bear shake
	const int BOWLING_SHAKE_FRAME_COUNT = 90;
	const float WINDMILL_ALPHA_MINUSE_ACC = 2f;	// alpha per second of a lit windmill sector
	const float WINDMILL_ROTATE_MINUSE_ACC = 300f;	// a hit windmill slows from 500 to its idle speed
	const float WINDMILL_ROTATE_MIN_SPEED = 40f;	// idle speed (the initial _windmillRotateSpeed)
	const float FISH_CUBE_1_WINGS_ROTATE_MAX = 1.8f;	// the wings' default maximum
	const float FISH_CUBE_2_WINGS_ROTATE_SPEED = 4f;
	const float FISH_CUBE_3_WINGS_ROTATE_SPEED = 3f;
	const float FISH_CUBE_6_WINGS_ROTATE_SPEED = 2.5f;

	// Prefabs wired on the cube prefab.
	public GameObject FruitChainPrefab;	// a UISprite: chains, musk, wings, decorations
	public GameObject SliderSpritePrefab;	// a filled UISprite: bear life bars
	public GameObject TrappedPrefab;	// a UIFilledSprite: the trap over a rescued fruit
	public GameObject TrappedLabelPrefab;	// a UILabel: trap credit, test label
	public GameObject bombCounterLabelPrefab;	// a UILabel
	public GameObject cubeLinePrefab;	// a UISprite
	public GameObject GatherBulletPrefab;	// GatherBullet with a child "s" (UISprite)
	public GameObject EggBulletPrefab;	// EggBulletScript
	public GameObject fruitTrappedBulletPrefab;	// FruitTrappedBulletScript
	public GameObject boost2BulletPrefab;	// Boost2BulletScript
	public GameObject bombSplashPrefab;	// BombPowerScript
	public GameObject cubePowerPrefab;	// CubePowerScript with children powerLight1-4 (UISprite)
	public GameObject chainDestroyPrefab;
	public GameObject cloudDestroyPrefab;
	public GameObject muskDestroyPrefab;
	public GameObject bombEffectPrefab;
	public GameObject bombPowerStarBurstPrefab;
	public GameObject cubeDestroyStarBurstPrefab;
	public GameObject eggGrowStarPrefab;
	public GameObject superPowerLightPrefab;
	public GameObject soapPaoEffectPrefab;
	public GameObject DestroyingEffectPrefab;
	public GameObject DestroyEffectCube1;
	public GameObject DestroyEffectCube2;
	public GameObject DestroyEffectCube3;
	public GameObject DestroyEffectCube4;
	public GameObject DestroyEffectCube5;
	public GameObject DestroyEffectCube6;

	public bool testCube = false;	// debug: shows the coordinates on the cube
	UILabel testLabel;

	public bool MatchRowFlag = false;
	public bool MatchColumFlag = false;

	// Place, type and layers.
	int _type;
	/// <summary>
	/// These stay -1 until the cube is placed on the board.
	/// </summary>
	int _xCo = -1, _yCo = -1;
	int chainType;	// 1-5 chain, 6 honey, 7-9 cloud chain
	int muskType;	// 1-3 musk, 4 double musk, 5 spreading ice
	bool _trapped;
	bool _trappedFill;
	int _trappedCredit;
	int _targetTrappedCredit;
	bool _covered;
	bool _focus;
	bool _selected;
	int _selectedType;
	bool _press;
	Vector3 _touchStartPosition;
	GameCube _panBaseCube;
	GameCube _bearBaseCube;
	GameCube _lastEggScript;
	int _eggBulletNum;
	bool _eggGrowFlag;
	int _liveLives;
	bool _piggyTarget;
	bool _pumpkinTarget;
	int _bombCounter;
	bool _bombLabelDownFlag;
	bool _bombLabelUpFlag;

	// Destroying.
	bool _pendingDestroy;
	int _pendingDestroyFrameCount;
	int _delayFrames;
	bool _destroying;
	bool haveDestroyed;
	bool haveDestroyedByPower;
	int destroyedTimesThisRound;
	Vector3 lastPosition;
	bool _pendingDiamondGather;
	int _pendingDiamondFrameIndex;

	// Power.
	bool _powerFlag;
	bool _powerToBeFlag;
	bool _powerBomb;
	bool _powerBomb5;
	bool _powerDestroyRow;
	bool _powerDestroyColum;
	bool _powerDestroyCross;
	bool _powerDestroyThisType;
	bool _powerDestroyAll;
	bool powerFruitsLiveOneStepFlag;
	int _powerFrameIndex;
	bool _powerTipsFlag;
	int _powerTipsType;
	int _powerTipsTargetBlockNum;
	GameCube _powerTipsTargetCube;
	GameObject _cubePowerObj;

	// Moving and falling.
	bool _moving;
	float _moveSpeed;
	bool _falling;
	bool _falled;
	bool _fallingClear;
	bool _pendingFall;
	int _pendingFallFrameCount;
	bool _pendingSlide;
	int _pendingSlideFrameIndex;
	int _pendingSlideX, _pendingSlideY;
	bool _fruitsMoveFlag;
	bool _fruitsDragFlag;
	int _arrowMovingDirection;
	bool _arrowMovingHalfFlag;
	Vector3 _arrowMovingHalfPos;
	bool _volutionMovingFlag;
	bool _volutionHalfFlag;
	Vector3 volutionP1, volutionP2;
	bool _reinitFlying;
	int _reinitFlyFrameIndex;
	int _reinitFlyDirectionX, _reinitFlyDirectionY;
	bool _colorTypeChanging;
	bool _colorTypeChangingDownFlag;
	bool _colorTypeChangedFlag;

	// Sniff (squash and jump) animations.
	int _sniff;
	bool _sniffFlag;
	float _sniffHorAmt;
	float _sniffHorAmtMax = 0.15f;
	bool _backupedPos;
	Vector3 _sniffOriPosition;
	Vector3 _sniffOriScale;
	Quaternion _sniffOriRotate;
	bool sniffSelectJumpDirection = true;
	float sniffStageJumpScaleStep = 0.02f;	// per frame, like the drag swipe's 0.04
	bool sniffDragSwiping;
	bool sniffHintFlag;
	int sniffHintFrameIndex;
	int sniffHintTimes;
	int maxSniffHintTimes;
	int shakeSniffIndex;

	// Sprites: the Background and numOutput children, and those made from FruitChainPrefab.
	UISprite _cubeBackgroundSprite;
	Quaternion origRotation;
	UISprite _outputNumSprite;
	UISprite _cubeBgSprite, _cubeFgSprite, _cubeTailSprite;
	Vector3 _cubeBgOrigPostion, _cubeFgOrigPostion, _cubeTailOrigPostion;
	Quaternion _cubeBgOrigRotation, _cubeFgOrigRotation, _cubeTailOrigRotation;
	int _fishCubeBWingsFrameIndex;
	bool _fishCubeBWingsRotatingFlag;
	float _fishCubeBWingsRotateAmt;
	int _fishCubeBWingsRotateTimes;
	UISprite _cubeLine;
	Quaternion cubeLineOrigRotation;
	UISprite _powerTipsSprite;
	UISprite _spreadIceSprite;
	UISprite _muskSprite;
	int _muskMoveType;
	int _muskMoveFrameIndex;
	Quaternion _muskOrigRotation;
	UIFilledSprite _trappedFillSprite;
	UILabel _trappedLabel;
	UILabel _bombCounterLabel;
	UISprite _piggySprite;
	UISprite _washerSprite;
	Quaternion _washerOrigRotation;
	UISprite _ballSpotSprite;
	Quaternion _ballSpotOrigRotation;
	bool _ballScaleDirectionFlag;
	UISprite _eggyPotBg;
	UISprite _eggyEgg1, _eggyEgg2, _eggyEgg3;
	Vector3 _eggyEggOrigPosition1, _eggyEggOrigPosition2, _eggyEggOrigPosition3;
	GameObject _windmillWrapperObj;
	Quaternion _windmillOrigRotation;
	UISprite _windmillSec1, _windmillSec2, _windmillSec3, _windmillSec4, _windmillSec5_1, _windmillSec5_2, _windmillSec6;
	UISprite _windmillBall;
	bool _windmillSec1Flag, _windmillSec2Flag, _windmillSec3Flag, _windmillSec4Flag, _windmillSec5Flag, _windmillSec6Flag;
	UISprite[] _bowlingBallSprites;
	Vector3[] _bowlingBallOrigPosition;
	Quaternion _bowlingBallOrigRotation;
	Vector3 _bowlingOrigPosition;
	bool _bowlingShakeFlag;
	int _bowlingFrameIndex;
	float _bowlingShakeGap;
	UISprite[] _panSprites;
	Vector3[] _panBallOrigPosition;
	Vector3 _panOrigPosition;
	bool _panShakeFlag;
	int _panFrameIndex;
	float _panShakeGap;
	UISprite _bearLifeBarBg_1, _bearLifeBarBg_2, _bearLifeBarBg_3, _bearLifeBarBg_4;
	UISprite _bearLifeBarFg_1, _bearLifeBarFg_2, _bearLifeBarFg_3, _bearLifeBarFg_4;
	Vector3 _bearOrigPosition;
	bool _bearShakeFlag;
	int _bearFrameIndex;
	float _bearShakeGap;
	int _flowerRotateFrameIndex;
	bool _flowerRotating;

	// Cube-type checks.
	bool IsFruitCube()
	{
		// Bomb fruits count as fruit here, but IsNonNormalTargetCube tests 1-7 only and so
		// excludes them.
		return (_type >= 1 && _type <= 7) || IsBombCube();
	}

	public bool IsBugCube()
	{
		return _type == 27;
	}

	public bool IsEggCube()
	{
		return _type >= 32 && _type <= 35;
	}

	public bool IsFlowerCube()
	{
		return _type >= 36 && _type <= 38;
	}

	public bool IsPumpkinCube()
	{
		return _type >= 60 && _type <= 63;
	}

	public bool IsDiamondCube()
	{
		return _type == 64;
	}

	public bool IsPigCube()
	{
		return _type == 65;
	}

	public bool IsHoneyPotCube()
	{
		return _type >= 87 && _type <= 89;
	}

	public bool IsWasherCube()
	{
		return _type == 714;
	}

	public bool IsSoapCube()
	{
		return _type == 715;
	}

	public bool IsCandyBoxCube()
	{
		return _type >= 717 && _type <= 720;
	}

	public bool IsBombCube()
	{
		return _type == 111 || _type == 136 || _type == 161 || _type == 186;
	}

	// The bomb fruits count as fruit 1, 2, 3 and 5 (GameEngine.IsTheSameType).
	public bool IsBombOfCubeType(int t)
	{
		return (_type == 111 && t == 1) || (_type == 136 && t == 2) || (_type == 161 && t == 3) || (_type == 186 && t == 5);
	}

	public bool IsMushroomCube()
	{
		return _type >= 8 && _type <= 12;
	}

	public bool IsMushroom1()
	{
		return _type == 8;
	}

	public bool IsMushroom2()
	{
		return _type == 9;
	}

	public bool IsMushroom3()
	{
		return _type == 10;
	}

	public bool IsMushroom4()
	{
		return _type == 11;
	}

	public bool IsMushroom5()
	{
		return _type == 12;
	}

	public bool IsCloudWallCube()
	{
		return _type >= 96 && _type <= 98;
	}

	public bool IsCloudWall1()
	{
		return _type == 96;
	}

	public bool IsCloudWall2()
	{
		return _type == 97;
	}

	public bool IsCloudWall3()
	{
		return _type == 98;
	}

	// Foam: 666-701 is CubeFoam_colour_level, 780-785 the plain foam of level 1-6.
	public bool IsFoamCube()
	{
		return (_type >= 666 && _type <= 701) || IsFoamCubeNormal();
	}

	public bool IsFoamCubeNormal()
	{
		return _type >= 780 && _type <= 785;
	}

	public bool IsFoamCube1()
	{
		return GetFoamColor() == 1;
	}

	public bool IsFoamCube2()
	{
		return GetFoamColor() == 2;
	}

	public bool IsFoamCube3()
	{
		return GetFoamColor() == 3;
	}

	public bool IsFoamCube4()
	{
		return GetFoamColor() == 4;
	}

	public bool IsFoamCube5()
	{
		return GetFoamColor() == 5;
	}

	public bool IsFoamCube6()
	{
		return GetFoamColor() == 6;
	}

	public bool IsFoamCubeLevel1()
	{
		return GetFoamLevel() == 1;
	}

	public bool IsFoamCubeLevel2()
	{
		return GetFoamLevel() == 2;
	}

	public bool IsFoamCubeLevel3()
	{
		return GetFoamLevel() == 3;
	}

	public bool IsFoamCubeLevel4()
	{
		return GetFoamLevel() == 4;
	}

	public bool IsFoamCubeLevel5()
	{
		return GetFoamLevel() == 5;
	}

	public bool IsFoamCubeLevel6()
	{
		return GetFoamLevel() == 6;
	}

	// A coloured foam gives way to a match of its colour, the plain foam to any.
	public bool IsFoamOfCubeType(int t)
	{
		// GetFoamColor gives 0 outside 666-701, so t is expected to be 1-6. With t = 0, any
		// non-foam cube matches.
		return IsFoamCubeNormal() || GetFoamColor() == t;
	}

	int GetFoamColor()
	{
		// Six levels per colour: 666 is colour 1 level 1, 687 gives 21/6+1 = 4 and 21%6+1 = 4, and
		// 701 is colour 6 level 6.
		if (_type >= 666 && _type <= 701)
			return (_type - 666) / 6 + 1;
		return 0;
	}

	int GetFoamLevel()
	{
		if (_type >= 666 && _type <= 701)
			return (_type - 666) % 6 + 1;
		if (IsFoamCubeNormal())
			return _type - 779;
		return 0;
	}

	public bool IsFoamCubeFix()
	{
		return _type >= 702 && _type <= 713;
	}

	public bool IsFoamCube_Fix_1()
	{
		return _type == 702;
	}

	public bool IsFoamCube_Fix_2()
	{
		return _type == 703;
	}

	// Candy pot: 721-744 is CubeCandyPot_colour_level, level 1-4.
	public bool IsCandyPotCube()
	{
		return _type >= 721 && _type <= 744;
	}

	public bool IsCandyPotCube1()
	{
		return GetCandyPotColor() == 1;
	}

	public bool IsCandyPotCube2()
	{
		return GetCandyPotColor() == 2;
	}

	public bool IsCandyPotCube3()
	{
		return GetCandyPotColor() == 3;
	}

	public bool IsCandyPotCube4()
	{
		return GetCandyPotColor() == 4;
	}

	public bool IsCandyPotCube5()
	{
		return GetCandyPotColor() == 5;
	}

	public bool IsCandyPotCube6()
	{
		return GetCandyPotColor() == 6;
	}

	public bool IsCandyPotCubeLevel1()
	{
		// (_type - 721) % 4 is the level minus 1: 726 gives 5%4 = 1, level 2.
		return IsCandyPotCube() && (_type - 721) % 4 == 0;
	}

	public bool IsCandyPotCubeLevel2()
	{
		return IsCandyPotCube() && (_type - 721) % 4 == 1;
	}

	public bool IsCandyPotCubeLevel3()
	{
		return IsCandyPotCube() && (_type - 721) % 4 == 2;
	}

	public bool IsCandyPotCubeLevel4()
	{
		return IsCandyPotCube() && (_type - 721) % 4 == 3;
	}

	public bool IsCandyPotOfCubeType(int t)
	{
		// Non-pot cubes have colour 0, so the same rule on t holds as for foam.
		return GetCandyPotColor() == t;
	}

	int GetCandyPotColor()
	{
		// Four levels per colour: 726 gives 5/4+1 = colour 2, and 744 gives 23/4+1 = colour 6.
		if (IsCandyPotCube())
			return (_type - 721) / 4 + 1;
		return 0;
	}

	// Hat: 753-758 take a match of colour 1-6, the universal hat 788 any.
	public bool IsHatCube()
	{
		return (_type >= 753 && _type <= 758) || _type == 788;
	}

	public bool IsHatCube1()
	{
		return _type == 753;
	}

	public bool IsHatCube2()
	{
		return _type == 754;
	}

	public bool IsHatCube3()
	{
		return _type == 755;
	}

	public bool IsHatCube4()
	{
		return _type == 756;
	}

	public bool IsHatCube5()
	{
		return _type == 757;
	}

	public bool IsHatCube6()
	{
		return _type == 758;
	}

	public bool IsHatCubeNormal()
	{
		return _type == 788;
	}

	public bool IsHatOfCubeType(int t)
	{
		// 753 - 752 = 1 and 758 gives 6, while the universal hat takes any t.
		return IsHatCubeNormal() || (_type >= 753 && _type <= 758 && _type - 752 == t);
	}

	// The 2x2 pieces: the base cube carries the sprites, the other three point to it through PanBaseCube.
	public bool IsBowlingCube()
	{
		return _type == 765;
	}

	public bool IsBowlingRightCube()
	{
		return _type == 766;
	}

	public bool IsBowlingTopCube()
	{
		return _type == 767;
	}

	public bool IsBowlingTopRightCube()
	{
		return _type == 768;
	}

	public bool IsBowlingCubeAll()
	{
		return _type >= 765 && _type <= 768;
	}

	public bool IsPanCube()
	{
		return _type == 769;
	}

	public bool IsPanTopCube()
	{
		return _type == 770;
	}

	public bool IsPanRightCube()
	{
		return _type == 771;
	}

	public bool IsPanTopRightCube()
	{
		return _type == 772;
	}

	public bool IsPanCubeAll()
	{
		return _type >= 769 && _type <= 772;
	}

	public bool IsBearCube()
	{
		return _type == 773;
	}

	public bool IsBearRightCube()
	{
		return _type == 774;
	}

	public bool IsBearTopCube()
	{
		return _type == 775;
	}

	public bool IsBearTopRightCube()
	{
		return _type == 776;
	}

	public bool IsBearCubeAll()
	{
		return _type >= 773 && _type <= 776;
	}

	// The pan wants the colour of its top ball: sprite CubePan-s6 at level 1 ... CubePan-s1 at level 6.
	public int GetPanOfCubeType()
	{
		// Level 1 wants colour 6 and level 6 wants colour 1. Only the base's level moves, so
		// partner cubes must ask PanBaseCube.
		return 7 - _panLevel;
	}

	public bool IsPanOfCubeType(int t)
	{
		return t == GetPanOfCubeType();
	}

	// Pieces that stay in their cell (walls for the fall): those that only change or spawn...
	public bool IsFixedCubeAndCanNotDestroy()
	{
		return IsHoneyPotCube() || IsPumpkinCube() || IsWasherCube() || IsSoapCube() || IsCandyBoxCube()
			|| IsBallSpotCube() || IsHatCube() || IsEggyPotCube();
	}

	// ...and those that break at last.
	public bool IsFixedCubeAndCanDestroy()
	{
		return IsCloudWallCube() || IsFoamCubeFix() || IsCandyPotCube() || IsWindmillCube()
			|| IsBowlingCubeAll() || IsPanCubeAll() || IsBearCubeAll();
	}

	// A chain or a musk holds its cube in place too (NotifyCubeNChained/NMusked let it fall once freed).
	public bool IsFixedCube()
	{
		return IsChained() || IsMusked() || IsFixedCubeAndCanNotDestroy() || IsFixedCubeAndCanDestroy();
	}

	// A plain fruit, free, whole: what bullets, musk, piggy, bugs, ice and the boss may turn into something else.
	public bool IsNonNormalTargetCube()
	{
		// Types are tested as 1-7, so bomb fruits and every obstacle are excluded, as well as
		// powered, chained, musked, trapped and dying cubes.
		return _type < 1 || _type > 7 || IsPowerCube() || _powerToBeFlag || IsChained() || IsMusked() || _trapped
			|| _pendingDestroy || _destroying;
	}

	public bool IsNonBossTargetCube()
	{
		return IsNonNormalTargetCube();
	}

	public bool IsNonMuskCanMoveCube()
	{
		return IsNonNormalTargetCube();
	}

	public bool IsNonPiggyCanMoveCube()
	{
		return IsNonNormalTargetCube();
	}

	public bool IsNonSpreadIceCanSpreadCube()
	{
		return IsNonNormalTargetCube();
	}

	public bool IsNonBugCanDuplicateCube()
	{
		return IsNonNormalTargetCube();
	}

	public bool IsNonCanChangeToMushroom()
	{
		return IsNonNormalTargetCube();
	}

	// The reshuffle leaves the same cubes as ReinitRotateTweenComplete1.
	public bool IsNonCanReinitCube()
	{
		// Types above the stage's _cubeTypeCount, including every obstacle and bomb fruit, stay in
		// place. Musked cubes are not excluded here.
		return IsPowerCube() || IsChained() || _trapped || _type < 1 || _type > GameEngine.GetInstance()._cubeTypeCount;
	}

	// Only fruits, power cubes, the diamond, eggs and the pig are swapped (the rest are enemies and obstacles).
	public bool IsNonDraggableCube()
	{
		return IsMusked() || !(IsFruitCube() || IsPowerCube() || IsDiamondCube() || IsEggCube() || IsPigCube());
	}

	public bool IsNonDraggingCube()
	{
		// A chained cube cannot be dragged but stays clickable, since IsNonClickableCube leaves
		// out the chain check.
		return IsNonDraggableCube() || IsChained();
	}

	public bool IsNonClickableCube()
	{
		return IsNonDraggableCube();
	}

	// A booster spends itself on nothing: the windmill ignores DestroyMeBySuperPower, a dying cube is gone.
	public bool IsNonBoosterCanDestroy()
	{
		return IsWindmillCube() || _pendingDestroy || _destroying;
	}

	public bool IsNonBoosterCanUse()
	{
		return IsNonBoosterCanDestroy();
	}

	// A rocket stops at the pieces that hold their cell.
	public bool IsNonRocketPowerObstacle()
	{
		return IsFixedCubeAndCanNotDestroy() || IsFixedCubeAndCanDestroy();
	}

	// The piggy leaving its cell and the diamond leaving the board do not break the mud under them.
	public bool IsNonCanDestroyMudCube()
	{
		return IsPiggyCube() || IsDiamondCube();
	}

	// Mud and pao go only under cubes that can clear them.
	public bool IsNonMudTargetCube()
	{
		return IsNonRocketPowerObstacle() || IsNonCanDestroyMudCube();
	}

	// A cube sinking out through the bottom (FallClear) frees its cell at once.
	public bool IsNonNormalCubeWithTarget()
	{
		return _fallingClear;
	}
}
