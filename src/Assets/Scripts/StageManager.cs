/*
 * Keeps the state of the puzzle stage being played: integer cell-code grids loaded from StageData,
 * the stage mode, move counts, gather, boss and rescue targets with their progress counters, and
 * saved progress in PlayerPrefs. A single lazily built instance loads stage 1 when it is
 * constructed. GotoStage, GotoNextStage and ReInitStageData repeat the same sequence: fill the
 * grids through StageData.GetStageData, copy the board size back into GameEngine, then run
 * GetStageParams to reset targets for the mode. During play, AddGatherType and AddGatherTypeN
 * raise counters, check victory, may arm a delayed lose check that Update finishes through
 * CheckLoseDo, and refresh the banner and score. Most other members are bounds-checked tests or
 * setters for single cell codes on one grid.
 */
using System;
using UnityEngine;

/// <summary>
/// Only GetInstance can create it because the constructor is private, so every caller shares the
/// same grids, counters and targets, and each stage load replaces them.
/// </summary>
public class StageManager
{
	/// <summary>
	/// Created on the first GetInstance call and never cleared in this class, so the loaded grids
	/// and counters persist across stage changes until a loader overwrites them.
	/// </summary>
	static StageManager _instance = null;
	
	/// <summary>
	/// Active board height and width. Every Background and SetBackground method checks coordinates
	/// against these, not against the 80 by 12 allocation. Each loader copies them from StageData
	/// and writes the same values into GameEngine.row and GameEngine.colum.
	/// </summary>
	int row;
	int colum;
	/// <summary>
	/// Filled as an out value by StageData.GetStageData on every load. GetStageParams uses it as
	/// the top of the random colour-sequence cube types, and CheckStage compares gather types
	/// against it.
	/// </summary>
	int _cubeTypeCount;
	/// <summary>
	/// Starts at 1 in the constructor. GotoStage and ReInitStageData set it and GotoNextStage
	/// increments it. CheckStage loads a level without touching it.
	/// </summary>
	int _currentStage;
	
	/// <summary>
	/// Main cell grid indexed [x, y], with x the row and y the column. Each cell holds one integer
	/// code, and most predicates below test a cell for one code or a small set. SetBackground
	/// methods overwrite codes during play, so the grid tracks the live board and not only the
	/// loaded layout.
	/// </summary>
	int[,] _stageData;
	/// <summary>
	/// Arrow layer. Values 1 to 4 mark plain arrows. Larger values pack a direction and a
	/// coordinate as direction * 10000 + x * 100 + y, positive for a start cell and negated for an
	/// end cell; the BackgroundFrameArrow methods decode them.
	/// </summary>
	int[,] _stageDataArrow;
	/// <summary>
	/// Border layer with two digits per cell. The tens digit is the bottom border kind and the ones
	/// digit the right border kind, each from 0 to 5. The setters change one digit and keep the
	/// other.
	/// </summary>
	int[,] _stageDataBorder;
	/// <summary>
	/// Colour layer. The only test here is BackgroundFrameColor, which compares a cell against 16.
	/// </summary>
	int[,] _stageDataColor;
	/// <summary>
	/// Link layer read by BackgroundFrameVolumIn and BackgroundFrameVolumOut. 10000 links to the
	/// vertically adjacent cell, a positive value packs the next cell as x * 100 + y, and a
	/// negative value packs the previous cell the same way.
	/// </summary>
	int[,] _stageDataVolution;
	/// <summary>
	/// Sand, mud, pao and chain overlays are grids separate from _stageData, so a cell can carry
	/// one of these codes on top of its main code. Mud and pao both use codes 18 to 21 without
	/// clashing because they live in different grids.
	/// </summary>
	int[,] _stageDataSand;
	int[,] _stageDataMud;
	int[,] _stageDataPao;
	int[,] _stageDataChain;
	/// <summary>
	/// Holds the return value of StageData.GetStageData from the most recent load.
	/// </summary>
	int wallNum;
	/// <summary>
	/// Lower-case twin of CubeTypeCount; both return _cubeTypeCount.
	/// </summary>
	public int cubeTypeCount {
		get {
			return _cubeTypeCount;
		}
	}
	
	
	/// <summary>
	/// Mode codes stored in _stageMode. GetStageParams sets up targets per mode, but CheckVictory
	/// only reports wins for STAGE_MODE_GATHER and STAGE_MODE_BOSS; every other mode falls to its
	/// default there and returns false.
	/// </summary>
	public const int STAGE_MODE_SCORE = 1;
	public const int STAGE_MODE_MUD_CLEAR = 2;
	public const int STAGE_MODE_GATHER = 3;
	public const int STAGE_MODE_DIAMOND = 4;
	public const int STAGE_MODE_MUSHROOM = 5;
	public const int STAGE_MODE_RESCUE = 6;
	public const int STAGE_MODE_ENEMY = 7;
	public const int STAGE_MODE_RESCUE_FROM_MUD = 8;
	public const int STAGE_MODE_COLOR_SQE = 9;
	public const int STAGE_MODE_EGG = 10;
	public const int STAGE_MODE_FLOWER = 11;
	public const int STAGE_MODE_PIG = 12;
	public const int STAGE_MODE_BOSS = 13;
	
	/// <summary>
	/// These aliases carry the same values as the codes above, so comparing _stageMode with either
	/// name gives the same result. One switch cannot list an alias and its original as separate
	/// case labels, because the constant values repeat.
	/// </summary>
	public const int STAGE_MODE_NORMAL = STAGE_MODE_SCORE;
	public const int STAGE_MODE_MUD = STAGE_MODE_MUD_CLEAR;
	public const int STAGE_MODE_TRAP = STAGE_MODE_RESCUE;
	public const int STAGE_MODE_MONSTER = STAGE_MODE_ENEMY;
	public const int STAGE_MODE_MUDFRUIT = STAGE_MODE_RESCUE_FROM_MUD;
	public const int STAGE_MODE_COLORBORN = STAGE_MODE_COLOR_SQE;
	public const int STAGE_MODE_SPACE = STAGE_MODE_EGG;
	public const int STAGE_MODE_PIE3 = STAGE_MODE_FLOWER;
	
	/// <summary>
	/// Replaced by the out value of GetStageData on each load. The SCORE default applies only until
	/// the constructor's first load finishes.
	/// </summary>
	int _stageMode = STAGE_MODE_SCORE;
	/// <summary>
	/// Moves left in the current stage. Outside code changes it through StageMoves, whose setter
	/// clamps at 0; CheckLose and CheckLoseDo read the field directly.
	/// </summary>
	int _stageMoves = 0;
	/// <summary>
	/// Copy of the move count taken right after each load and exposed as TargetMoves. CheckLose
	/// does not arm the lose check when both this and the current count are negative. Only a
	/// negative count from the stage data can cause that, since the setter never stores negatives.
	/// </summary>
	int _stageOrigMoves = 0;
	/// <summary>
	/// Multiplier that BossTarget applies to _bossTarget. At the default 1 the raw target is used;
	/// at 0.5 a raw target of 200 becomes 100.
	/// </summary>
	float _bossLifePercent = 1f;
	/// <summary>
	/// Both are filled by StageData.GetStageTargetScore at the start of every GetStageParams call,
	/// whatever the mode.
	/// </summary>
	int _fullScore = 0;
	int _targetScore = 0;
	
	/// <summary>
	/// Length of both colour-sequence arrays, and the bound on indexes that GetColorSeq and
	/// GetColorSeqCubeType accept.
	/// </summary>
	const int MAX_COLOR_SEQ_COUNT = 7;
    /// <summary>
    /// Progress in colour-sequence mode. The ColorSeqCount setter clamps it to
    /// _targetColorSeqCount, and GetStageParams resets it to 0 when a COLOR_SQE stage loads.
    /// </summary>
    int _colorSeqCount = 0;
    int _targetColorSeqCount = 0;
    /// <summary>
    /// Null until a STAGE_MODE_COLOR_SQE stage runs GetStageParams, which allocates a fresh array
    /// of MAX_COLOR_SEQ_COUNT zeros. It is public, so other code can write entries directly.
    /// </summary>
    public int[] _colorSeq = default(int[]);
	/// <summary>
	/// Allocated together with _colorSeq and filled with random cube types from 1 to
	/// _cubeTypeCount. On stage 41 the first three entries are fixed values.
	/// </summary>
	int[] _colorSeqCubeType = default(int[]);
	
	public int ColorSeqCount {
		get {
			return _colorSeqCount;
		}
		// Clamps only the upper end. With a target of 5, setting 7 stores 5, while setting -2
		// stores -2.
		set {
			_colorSeqCount = value;
			if (_colorSeqCount > _targetColorSeqCount)
				_colorSeqCount = _targetColorSeqCount;
		}
	}
	
	/// <summary>
	/// Same value as cubeTypeCount; both read the count that the last GetStageData call produced.
	/// </summary>
	public int CubeTypeCount {
		get {
			return _cubeTypeCount;
		}
	}
	
	public int TargetColorSeqCount {
		get {
			return _targetColorSeqCount;
		}
	}
	
	/// <summary>
	/// Returns 0 for any index outside 0 to 6 instead of throwing. An in-range index reads
	/// _colorSeq directly, so a colour-sequence stage must have been loaded first, or the
	/// still-null array is dereferenced.
	/// </summary>
	public int GetColorSeq (int ti)
	{
		if (ti < 0 || ti >= MAX_COLOR_SEQ_COUNT)
			return 0;
		return _colorSeq [ti];
	}
	
	/// <summary>
	/// Same range rule as GetColorSeq. An out-of-range index gives 0, which lies below the 1 to
	/// _cubeTypeCount range that the random fill and the stage-41 values produce.
	/// </summary>
	public int GetColorSeqCubeType (int ti)
	{
		if (ti < 0 || ti >= MAX_COLOR_SEQ_COUNT)
			return 0;
		return _colorSeqCubeType [ti];
	}
	

	
	/// <summary>
	/// Progress counters for the four gather slots, which the public accessors number 1 to 4.
	/// AddGatherType and AddGatherTypeN raise a counter when the collected type equals GameEngine's
	/// type for that slot. GetStageParams resets them to 0 only for STAGE_MODE_GATHER.
	/// </summary>
	int _gatherNum1 = 0;
	int _gatherNum2 = 0;
	int _gatherNum3 = 0;
	int _gatherNum4 = 0;
	/// <summary>
	/// Raw per-slot targets from StageData.GetStageGatherTarget, loaded only in STAGE_MODE_GATHER.
	/// GetGatherTarget returns these for ordinary slot types but uses other sources for flower,
	/// musk, chain, sand, mushroom, cloud wall, enemy, mud and spread ice slots.
	/// </summary>
	int _gatherTarget1 = 0;
	int _gatherTarget2 = 0;
	int _gatherTarget3 = 0;
	int _gatherTarget4 = 0;
	
	/// <summary>
	/// A slot counts toward victory only when its flag is set. GetStageParams clears all four at
	/// the start of every load, and in GATHER mode sets a flag when that slot's raw target is above
	/// 0, so a slot with target 0 never blocks a win.
	/// </summary>
	bool _gatherTarget1Enabel = false;
	bool _gatherTarget2Enabel = false;
	bool _gatherTarget3Enabel = false;
	bool _gatherTarget4Enabel = false;
	
	/// <summary>
	/// Slot numbers are 1-based; 0, 5 or any other value returns false.
	/// </summary>
	public bool GatherTargetEnable (int i)
	{
		switch (i) {
		case 1:
			return _gatherTarget1Enabel;
		case 2:
			return _gatherTarget2Enabel;
		case 3:
			return _gatherTarget3Enabel;
		case 4:
			return _gatherTarget4Enabel;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Set only in STAGE_MODE_DIAMOND. TargetDiamondNum returns this target in that mode and
	/// otherwise looks for a gather slot whose type is 64.
	/// </summary>
	int _diamondNum = 0;
	int _targetDiamondNum = 0;
	
	/// <summary>
	/// Scales the raw boss target by BossLifePercent and truncates toward zero: 250 at 0.5 gives
	/// 125, and 7 at 0.5 gives 3.
	/// </summary>
	public int BossTarget {
		get {
			return (int)(_bossTarget * BossLifePercent);
		}
	}
	
	int _mushroomNum = 0;
	int _targetMushroomNum = 0;
	
	/// <summary>
	/// _targetEnemyNum is loaded in both GATHER and ENEMY modes. The egg, flower and pig counts are
	/// reset to 0, and their targets loaded, only in their own modes.
	/// </summary>
	int _targetEnemyNum = 0;
	int _eggNum = 0;
	int _targetEggNum = 0;
	int _flowerNum = 0;
	int _targetFlowerNum = 0;
	int _pigNum = 0;
	int _targetPigNum = 0;
	/// <summary>
	/// Raw boss target from StageData.GetBossTarget. It is read only through BossTarget, which
	/// applies BossLifePercent.
	/// </summary>
	int _bossTarget = 0;
	/// <summary>
	/// Number of boss-type cubes collected in the current boss stage. AddGatherTypeN increases it,
	/// and loading a BOSS stage resets it to 0. Victory, stars, score and the life display all
	/// compare it against BossTarget.
	/// </summary>
	int _bossCubeNum = 0;
	/// <summary>
	/// The three cube types that damage the boss. BossCubeEnable treats a type as active only in
	/// the range 1 to 7.
	/// </summary>
	int _bossCubeType1 = 0;
	int _bossCubeType2 = 0;
	int _bossCubeType3 = 0;
	/// <summary>
	/// _rescueNum is reset to 0 and _targetRescueNum reloaded in GATHER, RESCUE and RESCUE_FROM_MUD
	/// modes. The four credits arrive as out values from the same GetRescueTarget call.
	/// </summary>
	int _rescueNum = 0;
	int _targetRescueNum = 0;
	int _rescueCredit1 = 0;
	int _rescueCredit2 = 0;
	int _rescueCredit3 = 0;
	int _rescueCredit4 = 0;
	
	/// <summary>
	/// Indexes 1 to 4 select a credit. Any other index falls back to the first credit rather than
	/// returning 0.
	/// </summary>
	public int GetRescueCredit (int ind)
	{
		switch (ind) {
		case 1:
			return _rescueCredit1;
		case 2:
			return _rescueCredit2;
		case 3:
			return _rescueCredit3;
		case 4:
			return _rescueCredit4;
		default:
			return _rescueCredit1;
		}
	}
	
	public int RescueNum {
		get {
			return _rescueNum;
		}
		set {
			_rescueNum++;
		}
	}
	
	public int TargetRescueNum {
		get {
			return _targetRescueNum;
		}
	}
	
	public int PigNum {
		get {
			return _pigNum;
		}
	}
	
	public int PigTarget {
		get {
			return _targetPigNum;
		}
	}
	
	public int FlowerNum {
		get {
			return _flowerNum;
		}
	}
	
	public int FlowerTarget {
		get {
			return _targetFlowerNum;
		}
	}
	
	public int EggNum {
		get {
			return _eggNum;
		}
	}
	
	public int EggTarget {
		get {
			return _targetEggNum;
		}
	}
	
	/// <summary>
	/// A live count asked from GameEngine on every read, not stored here. GetGatherNum subtracts it
	/// from TargetEnemyNum to report enemy-slot progress.
	/// </summary>
	public int EnemyNum {
		get {
			return GameEngine.GetInstance ().CubeEnemyNum ();
		}
	}
	/// <summary>
	/// Counts cells in the current row by colum area that hold 96, 97 or 98, the codes
	/// BackgroundCloudWall1 to 3 test. It rescans the grid on every read, so the result follows
	/// cell changes made during play.
	/// </summary>
	public int CloudWallNum {
		get {
			int pCount = 0;
			for (int i = 0; i < row; i++)
				for (int j = 0; j < colum; j++) {
					if (_stageData [i, j] == 96 || _stageData [i, j] == 97 || _stageData [i, j] == 98) {
						pCount++;
					}
				}
			return pCount;
		}
	}
	
	/// <summary>
	/// Counts cells holding codes 8 to 12, the five codes BackgroundMushroom1 to 5 test. The
	/// mushroom-in-mud codes 39 to 58, which BackgroundMushroomAll accepts, are not counted here.
	/// </summary>
	public int MushroomNum {
		get {
			int pCount = 0;
			for (int i = 0; i < row; i++)
				for (int j = 0; j < colum; j++) {
					if (_stageData [i, j] == 8 || _stageData [i, j] == 9 || _stageData [i, j] == 10 || _stageData [i, j] == 11 || _stageData [i, j] == 12) {
						pCount++;
					}
				}
			return pCount;
		}
	}
	
	public int TargetMushroomNum {
		get {
			return _targetMushroomNum;
		}
	}
	
	public int TargetEnemyNum {
		get {
			return _targetEnemyNum;
		}
	}
	
	
	/// <summary>
	/// Reads slot types from GameEngine.GetGatherType and returns true as soon as any of the four
	/// equals 64. IsGatherDiamond runs the same test against StageData's slot types.
	/// </summary>
	public bool IsDiamondGather ()
	{
		if (GameEngine.GetInstance ().GetGatherType (1) == 64)
			return true;

		if (GameEngine.GetInstance ().GetGatherType (2) == 64)
			return true;

		if (GameEngine.GetInstance ().GetGatherType (3) == 64)
			return true;

		if (GameEngine.GetInstance ().GetGatherType (4) == 64)
			return true;
		return false;
	}

	/// <summary>
	/// Passes the column straight to StageData with no bounds check here.
	/// </summary>
	public bool IsDiamondForbiddenBirthInColum (int c)
	{
		return StageData.GetInstance ().DiamondForbiddenBirthInColum (c);
	}	
	
	/// <summary>
	/// Reports the counter of the first slot, in order 1 to 4, whose type is 64, or 0 when no slot
	/// has that type. If two slots share the type, only the first one's counter is shown.
	/// </summary>
	public int DiamondNum {

		get {
			if (GetGatherType (1) == 64)
				return _gatherNum1;
			if (GetGatherType (2) == 64)
				return _gatherNum2;
			if (GetGatherType (3) == 64)
				return _gatherNum3;
			if (GetGatherType (4) == 64)
				return _gatherNum4;
			return 0;
		}
	}
	
	
	/// <summary>
	/// In STAGE_MODE_DIAMOND the dedicated diamond target wins. Otherwise it returns the raw target
	/// of the first slot typed 64, read from the field directly and not through GetGatherTarget.
	/// </summary>
	public int TargetDiamondNum {
		get {
			if (_stageMode == STAGE_MODE_DIAMOND)
				return _targetDiamondNum;
			if (GetGatherType (1) == 64)
				return _gatherTarget1;
			if (GetGatherType (2) == 64)
				return _gatherTarget2;
			if (GetGatherType (3) == 64)
				return _gatherTarget3;
			if (GetGatherType (4) == 64)
				return _gatherTarget4;
			return 0;
		}
	}
	
	/// <summary>
	/// Not clamped: any float is stored, so a value above 1 raises BossTarget above the raw target.
	/// </summary>
	public float BossLifePercent {
		get { return _bossLifePercent;}
		set { _bossLifePercent = value;}
	}
	
	public int StageMode {
		get {
			return _stageMode;
		}
	}
	
	public int TargetMoves {
		get {
			return _stageOrigMoves;
		}
	}
	
	/// <summary>
	/// The setter stores negative values as 0, so setting -1 leaves 0 moves, and CheckLose treats 0
	/// as out of moves.
	/// </summary>
	public int StageMoves {
		get {
			return _stageMoves;
		}
		set {
			_stageMoves = value;
			if (_stageMoves < 0)
				_stageMoves = 0;
		}
	}
	
	public int FullScore {
		get {
			return _fullScore;
		}
	}
	
	public int TargetScore {
		get {
			return _targetScore;
		}
	}
	
	/// <summary>
	/// Delayed lose check. CheckLose sets checkLoseFlag and zeroes checkLoseFrameIndex when moves
	/// run out and the board is still. Update then counts its calls and runs CheckLoseDo once the
	/// count passes CHECK_LOSE_DELAY_FRAME.
	/// </summary>
	bool checkLoseFlag = false;
	int checkLoseFrameIndex = 0;
	const int CHECK_LOSE_DELAY_FRAME = 50;
	/// <summary>
	/// Each call adds one to the counter while the flag is set. The check runs on the 51st call
	/// after arming, because the comparison is strictly greater than 50. The flag is cleared before
	/// CheckLoseDo runs, so a false result is not retried until CheckLose arms it again. Arming
	/// again while waiting restarts the count at 0.
	/// </summary>
	public void Update ()
	{
		if (checkLoseFlag) {
			checkLoseFrameIndex++;
			if (checkLoseFrameIndex > CHECK_LOSE_DELAY_FRAME) {
				checkLoseFlag = false;
				if (CheckLoseDo ()) {
					GameEngine.GetInstance ().GameLosePending ();
				}	
			}
		}
	}
	

	/// <summary>
	/// Returns a completion percentage for the score display. In boss mode it is collected boss
	/// cubes times 100 over BossTarget. Otherwise each enabled slot with a positive raw target adds
	/// its share of the total target, scaled by its own progress. Example: targets 10 and 30 with 5
	/// and 30 collected give 0.25 * 0.5 + 0.75 = 0.875, returned as 87.
	/// </summary>
	public int CaculateScores ()
	{
		// The totals include all four slots, enabled or not. They feed both the slot weights and
		// the over-completion percentage below.
		int pTotalTarget = _gatherTarget1 + _gatherTarget2 + _gatherTarget3 + _gatherTarget4;
		int pTotalNum = _gatherNum1 + _gatherNum2 + _gatherNum3 + _gatherNum4;
		
		// Slot weights relative to the total raw target. A weight is read only when that slot's
		// raw target is above 0, which makes the total positive, so no division by a zero total
		// reaches the result.
		float gatherNumPercent1 = 1.0f * _gatherTarget1 / pTotalTarget;
		float gatherNumPercent2 = 1.0f * _gatherTarget2 / pTotalTarget;
		float gatherNumPercent3 = 1.0f * _gatherTarget3 / pTotalTarget;
		float gatherNumPercent4 = 1.0f * _gatherTarget4 / pTotalTarget;
		
		// Integer arithmetic, so the result truncates and can pass 100 when more boss cubes are
		// collected than BossTarget. 130 collected against a target of 100 returns 130.
		if (StageMode == StageManager.STAGE_MODE_BOSS) {
			return _bossCubeNum * 100 / BossTarget;
		} else {
			float precent1 = 0f;
			// A completed slot adds its full weight; an unfinished one adds its weight times the
			// fraction done. Progress is capped per slot here, so overshoot in one slot cannot
			// make up for another that falls short.
			if (GatherTargetEnable (1) && _gatherTarget1 > 0) {
				if (_gatherNum1 >= _gatherTarget1) {
					precent1 = gatherNumPercent1;
				} else {
					precent1 = gatherNumPercent1 * 1.0f * _gatherNum1 / _gatherTarget1;
				}
			} else {
				precent1 = 0f;
			}
			float precent2 = 0f;
			if (GatherTargetEnable (2) && _gatherTarget2 > 0) {
				if (_gatherNum2 >= _gatherTarget2) {
					precent2 = gatherNumPercent2;
				} else {
					precent2 = gatherNumPercent2 * 1.0f * _gatherNum2 / _gatherTarget2;
				}
			} else {
				precent2 = 0f;
			}
			float precent3 = 0f;
			if (GatherTargetEnable (3) && _gatherTarget3 > 0) {
				if (_gatherNum3 >= _gatherTarget3) {
					precent3 = gatherNumPercent3;
				} else {
					precent3 = gatherNumPercent3 * 1.0f * _gatherNum3 / _gatherTarget3;
				}
			} else {
				precent3 = 0f;
			}
			float precent4 = 0f;
			if (GatherTargetEnable(4) && _gatherTarget4 > 0) {
				if (_gatherNum4 >= _gatherTarget4) {
					precent4 = gatherNumPercent4;
				} else {
					precent4 = gatherNumPercent4 * 1.0f * _gatherNum4 / _gatherTarget4;
				}
			} else {
				precent4 = 0f;
			}
			
			// Completeness uses GetGatherNum and GetGatherTarget, which for some slot types read
			// board counts or other targets, while the weights above read the raw fields. Disabled
			// slots are ignored.
			bool pAllComplete = true;
			if (_gatherTarget1Enabel && GetGatherNum (1) < GetGatherTarget (1))
				pAllComplete = false;
			if (_gatherTarget2Enabel && GetGatherNum (2) < GetGatherTarget (2))
				pAllComplete = false;
			if (_gatherTarget3Enabel && GetGatherNum (3) < GetGatherTarget (3))
				pAllComplete = false;
			if (_gatherTarget4Enabel && GetGatherNum (4) < GetGatherTarget (4))
				pAllComplete = false;
			// Once every enabled slot is met, the score becomes total collected over total raw
			// target and can pass 100. Targets 10 and 30 with 15 and 30 collected give 45 * 100 /
			// 40 = 112.
			if (pAllComplete && pTotalTarget > 0)
				return pTotalNum * 100 / pTotalTarget;
			// The cast truncates, so 0.875 becomes 87, not 88.
			return (int)((precent1 + precent2 + precent3 + precent4) * 100f);
		}
	}
	
	
	/// <summary>
	/// Produces fill fractions for three star meters. For boss stages the thresholds are 1.0, 1.3
	/// and 1.6 times BossTarget. For other stages, f1 follows weighted slot progress, while f2 and
	/// f3 fill only after every enabled slot is complete, over ranges that widen as UserManager's
	/// current stage number rises.
	/// </summary>
	public void GetStarsFillAmount (out float f1, out float f2, out float f3)
	{
		// Unlike CaculateScores, these totals come from GetGatherTarget and GetGatherNum, so slots
		// whose progress is read from the board count in that live form.
		int pTotalTarget = GetGatherTarget (1) + GetGatherTarget (2) + GetGatherTarget (3) + GetGatherTarget (4);
		int pTotalNum = GetGatherNum (1) + GetGatherNum (2) + GetGatherNum (3) + GetGatherNum (4);
		
		float gatherNumPercent1 = 1.0f * GetGatherTarget (1) / pTotalTarget;
		float gatherNumPercent2 = 1.0f * GetGatherTarget (2) / pTotalTarget;
		float gatherNumPercent3 = 1.0f * GetGatherTarget (3) / pTotalTarget;
		float gatherNumPercent4 = 1.0f * GetGatherTarget (4) / pTotalTarget;
		
		// Each threshold either marks its meter full and continues, or assigns every remaining
		// meter and returns, so all three out values are set on every path. With BossTarget 100
		// and 80 cubes the result is 0.8, 0, 0.
		if (StageMode == StageManager.STAGE_MODE_BOSS) {
			if (_bossCubeNum >= BossTarget) {
				f1 = 1f;
			} else {
				f1 = _bossCubeNum * 1.0f / BossTarget;
				f2 = 0f;
				f3 = 0f;
				return;
			}
			// The second meter fills linearly between 1.0 and 1.3 times the target. With
			// BossTarget 100 and 115 cubes, f2 = 15 / 30 = 0.5 and f3 = 0.
			if (_bossCubeNum >= BossTarget * 1.3f) {
				f2 = 1f;
			} else {
				f1 = 1f;
				f3 = 0f;
				f2 = (_bossCubeNum - BossTarget) / (BossTarget * 0.3f);
				return;
			}
			// The third meter fills between 1.3 and 1.6 times the target. With BossTarget 100 and
			// 145 cubes, f3 = (145 - 130) / 30 = 0.5.
			if (_bossCubeNum >= BossTarget * 1.6f) {
				f3 = 1f;
			} else {
				f1 = 1f;
				f2 = 1f;
				f3 = (_bossCubeNum - BossTarget * 1.3f) / (BossTarget * 0.3f);
			}
		} else {
			// Per-slot fraction weighted by the slot's share of the total target. There is no
			// enabled check here, so a slot with target 0 and count 0 takes the completed branch.
			float precent1 = 0f;
			if (GetGatherNum (1) >= GetGatherTarget (1)) {
				precent1 = gatherNumPercent1;
			} else {
				precent1 = gatherNumPercent1 * 1.0f * GetGatherNum (1) / GetGatherTarget (1);
			}

			float precent2 = 0f;
			if (GetGatherNum (2) >= GetGatherTarget (2)) {
				precent2 = gatherNumPercent2;
			} else {
				precent2 = gatherNumPercent2 * 1.0f * GetGatherNum (2) / GetGatherTarget (2);
			}

			float precent3 = 0f;
			if (GetGatherNum (3) >= GetGatherTarget (3)) {
				precent3 = gatherNumPercent3;
			} else {
				precent3 = gatherNumPercent3 * 1.0f * GetGatherNum (3) / GetGatherTarget (3);
			}

			float precent4 = 0f;
			if (GetGatherNum (4) >= GetGatherTarget (4)) {
				precent4 = gatherNumPercent4;
			} else {
				precent4 = gatherNumPercent4 * 1.0f * GetGatherNum (4) / GetGatherTarget (4);
			}
			
			// The second and third meters depend on this. Until every enabled slot meets its
			// target, f2 and f3 stay 0 and f1 is the weighted progress sum.
			bool pAllComplete = true;
			if (_gatherTarget1Enabel && GetGatherNum (1) < GetGatherTarget (1))
				pAllComplete = false;
			if (_gatherTarget2Enabel && GetGatherNum (2) < GetGatherTarget (2))
				pAllComplete = false;
			if (_gatherTarget3Enabel && GetGatherNum (3) < GetGatherTarget (3))
				pAllComplete = false;
			if (_gatherTarget4Enabel && GetGatherNum (4) < GetGatherTarget (4))
				pAllComplete = false;
			// Stages 1 to 5 fill all three meters at once when the goals are met; no extra
			// collection is needed.
			if (UserManager.GetInstance ().Stage <= 5) {
				if (pAllComplete) {
					f1 = f2 = f3 = 1f;
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
			} else if (UserManager.GetInstance ().Stage <= 20) {
				
				// Stages 6 to 20: the second meter fills between 1.0 and 1.2 times the total
				// target, the third between 1.2 and 1.4. With a total target of 50 and 65
				// collected, 65 exceeds 60, so f2 = 1 and f3 = (65 - 60) / 10 = 0.5.
				if (pAllComplete) {
					f1 = 1f;
					if (pTotalNum > pTotalTarget * 1.4f) {
						f2 = f3 = 1f;
					} else if (pTotalNum > pTotalTarget * 1.2f) {
						f2 = 1f;
						f3 = (pTotalNum - pTotalTarget * 1.2f) / (pTotalTarget * 0.2f);
					} else {
						f2 = (pTotalNum - pTotalTarget) * 1.0f / (pTotalTarget * 0.2f);
						f3 = 0f;
					}
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
				
			} else if (UserManager.GetInstance ().Stage <= 40) {
				// Stages 21 to 40: the second meter fills between 1.0 and 1.2 times the total, the
				// third between 1.2 and 1.5, a range of 0.3. The comparisons are strict, so
				// exactly 1.5 times lands in the middle branch and gives f3 = 1.
				if (pAllComplete) {
					f1 = 1f;
					if (pTotalNum > pTotalTarget * 1.5f) {
						f2 = f3 = 1f;
					} else if (pTotalNum > pTotalTarget * 1.2f) {
						f2 = 1f;
						f3 = (pTotalNum - pTotalTarget * 1.2f) / (pTotalTarget * 0.3f);
					} else {
						f2 = (pTotalNum - pTotalTarget) * 1.0f / (pTotalTarget * 0.2f);
						f3 = 0f;
					}
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
			} else if (UserManager.GetInstance ().Stage <= 60) {
				// Stages 41 to 60: both ranges are 0.3 wide, 1.0 to 1.3 for the second meter and
				// 1.3 to 1.6 for the third. A total target of 40 with 46 collected gives f2 = 6 /
				// 12 = 0.5.
				if (pAllComplete) {
					f1 = 1f;
					if (pTotalNum > pTotalTarget * 1.6f) {
						f2 = f3 = 1f;
					} else if (pTotalNum > pTotalTarget * 1.3f) {
						f2 = 1f;
						f3 = (pTotalNum - pTotalTarget * 1.3f) / (pTotalTarget * 0.3f);
					} else {
						f2 = (pTotalNum - pTotalTarget) * 1.0f / (pTotalTarget * 0.3f);
						f3 = 0f;
					}
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
			} else if (UserManager.GetInstance ().Stage <= 80) {
				// Stages 61 to 80: the second meter still fills between 1.0 and 1.3 times the
				// total, while the third needs 1.3 to 1.7, a range of 0.4.
				if (pAllComplete) {
					f1 = 1f;
					if (pTotalNum > pTotalTarget * 1.7f) {
						f2 = f3 = 1f;
					} else if (pTotalNum > pTotalTarget * 1.3f) {
						f2 = 1f;
						f3 = (pTotalNum - pTotalTarget * 1.3f) / (pTotalTarget * 0.4f);
					} else {
						f2 = (pTotalNum - pTotalTarget) * 1.0f / (pTotalTarget * 0.3f);
						f3 = 0f;
					}
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
			} else {
				// Stages above 80 use the widest ranges, 1.0 to 1.4 for the second meter and 1.4
				// to 1.8 for the third. A total target of 100 with 160 collected gives f2 = 1 and
				// f3 = 20 / 40 = 0.5.
				if (pAllComplete) {
					f1 = 1f;
					if (pTotalNum > pTotalTarget * 1.8f) {
						f2 = f3 = 1f;
					} else if (pTotalNum > pTotalTarget * 1.4f) {
						f2 = 1f;
						f3 = (pTotalNum - pTotalTarget * 1.4f) / (pTotalTarget * 0.4f);
					} else {
						f2 = (pTotalNum - pTotalTarget) * 1.0f / (pTotalTarget * 0.4f);
						f3 = 0f;
					}
				} else {
					f1 = precent1 + precent2 + precent3 + precent4;
					f2 = f3 = 0f;
				}
			}
		}
	}
	
	
	/// <summary>
	/// PlayerPrefs keys. Per-stage records append the stage number to the prefix, so stage 12's
	/// score is stored under StarScoreRecord12. The highest-stage record uses its prefix alone as
	/// the key.
	/// </summary>
	const string HIGHEST_STAGE_RECORD_PREFIX = "HighestStageRecord";
	const string LOCK_RECORD_PREFIX = "StageLockRecord";
	const string STAR_RECORD_PREFIX = "StarLockRecord";
	const string SCORE_RECORD_PREFIX = "StarScoreRecord";
	
	/// <summary>
	/// Returns 0 for stages outside 1 to MapPanel.STAGE_NUM and for stages never saved.
	/// </summary>
	public static int StageScore (int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return 0;
		return PlayerPrefs.GetInt (SCORE_RECORD_PREFIX + stage.ToString (), 0);
	}
	
	/// <summary>
	/// Keeps only a better score. A score equal to or below the stored one returns without writing
	/// or saving, and out-of-range stages are ignored.
	/// </summary>
	public static void SetStageScore (int stage, int score)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return;
		if (PlayerPrefs.GetInt (SCORE_RECORD_PREFIX + stage.ToString (), 0) >= score)
			return;
		PlayerPrefs.SetInt (SCORE_RECORD_PREFIX + stage.ToString (), score);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// The stored value is capped on read at STAGE_NUM - 1, so a record past the last stage still
	/// reads as a valid stage; the stored value itself is left unchanged.
	/// </summary>
	public static int HighestStage {
		get {
			int pRecord = PlayerPrefs.GetInt (HIGHEST_STAGE_RECORD_PREFIX, 0);
			if (pRecord > MapPanel.STAGE_NUM - 1)
				pRecord = MapPanel.STAGE_NUM - 1;
			return pRecord;
		}
		// Only raises the record. When the new value is above the stored one, it saves at once and
		// asks DataServerManager to upload user data; a lower or equal value does nothing. The
		// comparison uses the stored value, not the capped value the getter returns.
		set {
			if (PlayerPrefs.GetInt (HIGHEST_STAGE_RECORD_PREFIX, 0) < value) {
				PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD_PREFIX, value);
				PlayerPrefs.Save ();
                DataServerManager.GetInstance().UploadUserData();
			}
		}
	}
	
	/// <summary>
	/// A missing key defaults to 1, meaning locked, and out-of-range stages count as locked. Stage
	/// 1 is the exception: the first time it reads as locked, it is written as unlocked and
	/// reported unlocked, so the first stage can always be played.
	/// </summary>
	public static bool StageLocked (int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return true;
		int pRecord = PlayerPrefs.GetInt (LOCK_RECORD_PREFIX + stage.ToString (), 1);
		if (pRecord == 1 && stage == 1) {
			
			SetStageLocked (1, false);
			return false;
		}
		if (pRecord == 1)
			return true;
		return false;
	}
	
	/// <summary>
	/// Writes 1 for locked and 0 for unlocked and saves on each call; out-of-range stages are
	/// ignored.
	/// </summary>
	public static void SetStageLocked (int stage, bool locked)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return;
		int pRecord = PlayerPrefs.GetInt (LOCK_RECORD_PREFIX + stage.ToString (), 1);
		PlayerPrefs.SetInt (LOCK_RECORD_PREFIX + stage.ToString (), locked == true ? 1 : 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Stars follow the same rules as scores: 0 for out-of-range or unsaved stages.
	/// </summary>
	public static int StageStars (int stage)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return 0;
		return PlayerPrefs.GetInt (STAR_RECORD_PREFIX + stage.ToString (), 0);
	}
	
	/// <summary>
	/// Keeps only the highest star count; an equal or lower count returns without saving.
	/// </summary>
	public static void SetStageStars (int stage, int star)
	{
		if (stage < 1 || stage > MapPanel.STAGE_NUM)
			return;
		if (PlayerPrefs.GetInt (STAR_RECORD_PREFIX + stage.ToString (), 0) >= star)
			return;
		PlayerPrefs.SetInt (STAR_RECORD_PREFIX + stage.ToString (), star);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Flags are stored under this key string, so changing its value would hide existing saved
	/// flags from IsFirst60StagesComplete.
	/// </summary>
	const string FIRST_60_STAGES_COMPLETE = "First80StagesComplete";
	/// <summary>
	/// True once First60StagesComplete has stored a positive value under the key; PlayerPrefs is
	/// read on each call.
	/// </summary>
	public bool IsFirst60StagesComplete ()
	{
		if (PlayerPrefs.GetInt (FIRST_60_STAGES_COMPLETE, 0) > 0)
			return true;
		return false;
	}
	
	public void First60StagesComplete ()
	{
		PlayerPrefs.SetInt (FIRST_60_STAGES_COMPLETE, 1);
		PlayerPrefs.Save ();
	}
	
	
	/// <summary>
	/// The first call runs the private constructor, which loads stage 1 at once and reads
	/// GameEngine and StageData, so both must be usable before this is first called.
	/// </summary>
	public static StageManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new StageManager ();
		}
		return _instance;
	}
	
	
	/// <summary>
	/// Load order matters here. The grids must exist before GetStageData fills them, the move
	/// snapshot and board size are taken after the load, and GetStageParams runs last because it
	/// reads the freshly loaded mode and cube count.
	/// </summary>
	private StageManager ()
	{
		row = GameEngine.GetInstance ().row;
		colum = GameEngine.GetInstance ().colum;
		_currentStage = 1;
		
		// Fixed 80 by 12 capacity for every layer. The loaded row and colum must fit inside it,
		// because the predicates only check coordinates against row and colum.
		_stageData = new int[80, 12];
		_stageDataArrow = new int[80, 12];
		_stageDataVolution = new int[80, 12];
		_stageDataColor = new int[80, 12];
		_stageDataBorder = new int[80, 12];
		
		_stageDataSand = new int[80, 12];
		_stageDataMud = new int[80, 12];
		_stageDataPao = new int[80, 12];
		_stageDataChain = new int[80, 12];
		
		// StageData fills the nine grids by reference and returns mode, moves and cube-type count
		// through out parameters; its return value goes into wallNum.
		wallNum = StageData.GetInstance ().GetStageData (_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, 
			ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, ref _stageDataPao, ref _stageDataChain, out _stageMode, out _stageMoves,out _cubeTypeCount);
		
		_stageOrigMoves = _stageMoves;
		
		// Chained assignment: StageData's size is written into GameEngine and kept in the local
		// field, so both agree after every load.
		row = GameEngine.GetInstance ().row = StageData.GetInstance ().GetStageRow ();
		colum = GameEngine.GetInstance ().colum = StageData.GetInstance ().GetStageColum ();
		
		GetStageParams ();
		
		// A missing key defaults to 1, so a fresh install reports a first launch until
		// DisableFirstLaunch stores 0.
		firstLaunch = PlayerPrefs.GetInt (FIRST_LAUNCH_RECORD_PREFIX, 1);
		
	}
	
	public const string FIRST_LAUNCH_RECORD_PREFIX = "FirstLaunchRecordPrefix";
	int firstLaunch = 1;
	public bool IsFirstLaunch ()
	{
		return firstLaunch == 1;
	}
	
	/// <summary>
	/// Updates the cached flag and the stored one together and saves at once, so the change
	/// survives a restart.
	/// </summary>
	public void DisableFirstLaunch ()
	{
		firstLaunch = 0;
		PlayerPrefs.SetInt (FIRST_LAUNCH_RECORD_PREFIX, firstLaunch);
		PlayerPrefs.Save ();
	}
	
	const string convertFileName = "convertOutPut.txt";
	
	
	
	void CheckStages ()
	{
		
	}
	
	/// <summary>
	/// Accepts any value of 0 or below, the range 1 to 7, and the listed special codes. Anything
	/// else, such as 100, returns false, and CheckStage logs it as invalid.
	/// </summary>
	bool IsValidTarget (int target)
	{
		if (target <= 0)
			return true;
		if (target >= 1 && target <= 7)
			return true;
		switch (target) {
		case 18: //Mud
		case 22: //fruit
		case 8: //Mushroom
		case 23: //Rescue
		case 24: //Enemy1
		case 25: //Enemy2
		case 26: //Enemy3
		case 32: //egg
		case 33: //slug
		case 38: //Flower
		case 64: //Diamond 
		case 86: //Honey
		case 745: //ball
		case 751: //UFO
		case 765://bowling
		case 789:
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Loads the given level into the live grids with the same steps as GotoStage, without changing
	/// _currentStage or UserManager's stage, then writes Debug.Log lines for configurations it
	/// finds inconsistent. The grids and targets then belong to that level, whatever _currentStage
	/// says.
	/// </summary>
	void CheckStage (int level)
	{
		//init current stage data
		wallNum = StageData.GetInstance ().GetStageData (level, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, 
			ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, ref _stageDataPao, ref _stageDataChain, out _stageMode, out _stageMoves,out _cubeTypeCount);
		
		_stageOrigMoves = _stageMoves;
		
		row = GameEngine.GetInstance ().row = StageData.GetInstance ().GetStageRow ();
		colum = GameEngine.GetInstance ().colum = StageData.GetInstance ().GetStageColum ();
		
		GetStageParams ();
		
		//check stage
		if (IsGatherPao ()) {
			if (!StageData.GetInstance ().HaveSoap () && !StageData.GetInstance ().HaveWasher ()) {
				int pTargetPao = StageData.GetInstance ().GetStageTargetPao ();
				if (StageData.GetInstance ().GetGatherType (1) == 789 && pTargetPao < _gatherTarget1 && StageData.GetInstance ().HaveWasher ()) {
					Debug.Log ("Stage " + level + " pao number wrong!====target=" + pTargetPao + " and gather=" + _gatherTarget1);	
				}
				if (StageData.GetInstance ().GetGatherType (2) == 789 && pTargetPao < _gatherTarget2 && StageData.GetInstance ().HaveWasher ()) {
					Debug.Log ("Stage " + level + " pao number wrong!====target=" + pTargetPao + " and gather=" + _gatherTarget2);	
				}
				if (StageData.GetInstance ().GetGatherType (3) == 789 && pTargetPao < _gatherTarget3 && StageData.GetInstance ().HaveWasher ()) {
					Debug.Log ("Stage " + level + " pao number wrong!====target=" + pTargetPao + " and gather=" + _gatherTarget3);	
				}
				if (StageData.GetInstance ().GetGatherType (4) == 789 && pTargetPao < _gatherTarget4 && StageData.GetInstance ().HaveWasher ()) {
					Debug.Log ("Stage " + level + " pao number wrong!====target=" + pTargetPao + " and gather=" + _gatherTarget4);	
				}
			}
		}
		// When a slot gathers mud and the stage has neither washer nor soap, a slot target above
		// StageData's mud total is logged. A mud total of 12 with a slot target of 15 produces a
		// log line.
		if (IsGatherMud ()) {
			if (!StageData.GetInstance ().HaveWasher () && !StageData.GetInstance ().HaveSoap ()) {
				int pTargetMud = StageData.GetInstance ().GetStageTargetMud ();
				if (StageData.GetInstance ().GetGatherType (1) == 18 && pTargetMud < _gatherTarget1) {
					Debug.Log ("Stage " + level + " mud number wrong!====target=" + pTargetMud + " and gather=" + _gatherTarget1);	
				}
				if (StageData.GetInstance ().GetGatherType (2) == 18 && pTargetMud < _gatherTarget2) {
					Debug.Log ("Stage " + level + " mud number wrong!====target=" + pTargetMud + " and gather=" + _gatherTarget2);	
				}
				if (StageData.GetInstance ().GetGatherType (3) == 18 && pTargetMud < _gatherTarget3) {
					Debug.Log ("Stage " + level + " mud number wrong!====target=" + pTargetMud + " and gather=" + _gatherTarget3);	
				}
				if (StageData.GetInstance ().GetGatherType (4) == 18 && pTargetMud < _gatherTarget4) {
					Debug.Log ("Stage " + level + " mud number wrong!====target=" + pTargetMud + " and gather=" + _gatherTarget4);	
				}
			}
		}
		if (StageData.GetInstance ().IsBirthBall ()) {
			Debug.Log ("Stage " + level + " birth ball");	
		}
		
		// Stages that gather birds are checked for any slot of type 4, and the next block checks
		// them for any extended slot type of 35.
		if (IsGatherBird ()) {
			if (StageData.GetInstance ().GetGatherType (1) == 4) {
				Debug.Log ("Stage " + level + " Egg & Cube4 wrong!====");
			}
			if (StageData.GetInstance ().GetGatherType (2) == 4) {
				Debug.Log ("Stage " + level + " Egg & Cube4 wrong!====");
			}
			if (StageData.GetInstance ().GetGatherType (3) == 4) {
				Debug.Log ("Stage " + level + " Egg & Cube4 wrong!====");
			}
			if (StageData.GetInstance ().GetGatherType (4) == 4) {
				Debug.Log ("Stage " + level + " Egg & Cube4 wrong!====");
			}
		}
		if (IsGatherBird ()) {
			if (StageData.GetInstance ().GetGatherTypeEx (1) == 35) {
				Debug.Log ("Stage " + level + " Egg Target wrong!====");
			}
			if (StageData.GetInstance ().GetGatherTypeEx (2) == 35) {
				Debug.Log ("Stage " + level + " Egg Target wrong!====");
			}
			if (StageData.GetInstance ().GetGatherTypeEx (3) == 35) {
				Debug.Log ("Stage " + level + " Egg Target wrong!====");
			}
			if (StageData.GetInstance ().GetGatherTypeEx (4) == 35) {
				Debug.Log ("Stage " + level + " Egg Target wrong!====");
			}
		}
		
		
		// Extended slot types below 6 are compared with the stage's cube-type count. With 4 cube
		// types, a slot type of 5 is logged.
		if (StageData.GetInstance ().GetGatherTypeEx (1) < 6 && StageData.GetInstance ().GetGatherTypeEx (1) > CubeTypeCount) {
			Debug.Log ("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		if (StageData.GetInstance ().GetGatherTypeEx (2) < 6 && StageData.GetInstance ().GetGatherTypeEx (2) > CubeTypeCount) {
			Debug.Log ("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		if (StageData.GetInstance ().GetGatherTypeEx (3) < 6 && StageData.GetInstance ().GetGatherTypeEx (3) > CubeTypeCount) {
			Debug.Log ("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		if (StageData.GetInstance ().GetGatherTypeEx (4) < 6 && StageData.GetInstance ().GetGatherTypeEx (4) > CubeTypeCount) {
			Debug.Log ("Stage " + level + " Gather target >> CubeTypeCount _+_+_++_+__+");
		}
		
		// Each extended slot type goes through IsValidTarget and is logged by slot number when
		// rejected.
		if (!IsValidTarget (StageData.GetInstance ().GetGatherTypeEx (1))) {
			Debug.Log ("Stage " + level + " target [1] is invalid _+_+_++_+__+");
		}
		if (!IsValidTarget (StageData.GetInstance ().GetGatherTypeEx (2))) {
			Debug.Log ("Stage " + level + " target [2] is invalid _+_+_++_+__+");
		}
		if (!IsValidTarget (StageData.GetInstance ().GetGatherTypeEx (3))) {
			Debug.Log ("Stage " + level + " target [3] is invalid _+_+_++_+__+");
		}
		if (!IsValidTarget (StageData.GetInstance ().GetGatherTypeEx (4))) {
			Debug.Log ("Stage " + level + " target [4] is invalid _+_+_++_+__+");
		}
	}
	
	public void WriteStageCNToFile () {
	}
	
	public void WriteStageDataToFile ()
	{
	}
	
	public void WriteStageDataSwitchCaseToFile () {
	}
	
	public void ConvertStages ()
	{
	}
	
	

	/// <summary>
	/// Writes progress for stages 1 to t: unlocked, score 150 and a random star count. Stage t + 1
	/// is unlocked with score and stars zeroed, and the highest-stage key is set to t directly,
	/// which bypasses the HighestStage setter and its upload. Boost data is reset after saving.
	/// </summary>
	public void SyncToStageByFacebook (int t)
	{
		for (int i = 0; i < t; i++) {
			PlayerPrefs.SetInt (LOCK_RECORD_PREFIX + (i + 1).ToString (), 0);
			PlayerPrefs.SetInt (SCORE_RECORD_PREFIX + (i + 1).ToString (), 150);
			// Random.Range with integer arguments excludes the upper bound, so each stage gets 1
			// or 2 stars.
			PlayerPrefs.SetInt (STAR_RECORD_PREFIX + (i + 1).ToString (), UnityEngine.Random.Range (1, 3));
		}
		PlayerPrefs.SetInt (LOCK_RECORD_PREFIX + (t + 1).ToString (), 0);
		PlayerPrefs.SetInt (SCORE_RECORD_PREFIX + (t + 1).ToString (), 0);
		PlayerPrefs.SetInt (STAR_RECORD_PREFIX + (t + 1).ToString (), 0);
		PlayerPrefs.SetInt (HIGHEST_STAGE_RECORD_PREFIX, t);
		PlayerPrefs.Save ();
        GameBottomBannerView.GetInstance().ResetBoostData();
	}
	
    /// <summary>
    /// The loop index starts at 1 but writes keys for i + 1, so stages 2 to t + 1 are unlocked and
    /// given score 150 and 1 or 2 stars, while stage 1's keys stay as they were. The stored
    /// first-launch flag is also set to 0 before saving.
    /// </summary>
    public void SetToStageWithoutReset(int t)
    {
        for (int i = 1; i <= t; i++)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
        }
        PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);
        PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
        PlayerPrefs.Save();
        GameBottomBannerView.GetInstance().ResetBoostData();
    }
    
    /// <summary>
    /// Unlocks keys 2 to t + 1 as SetToStageWithoutReset does, then relocks and zeroes score and
    /// stars for keys t + 2 through STAGE_NUM + 1. With t = 3, stages 2 to 4 open and 5 onward are
    /// locked again.
    /// </summary>
    public void SetToStage(int t)
    {
        for (int i = 1; i <= t; i++)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 150);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), UnityEngine.Random.Range(1, 3));
        }
        PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD_PREFIX, t);
        for (int i = t + 1; i <= MapPanel.STAGE_NUM; i++)
        {
            PlayerPrefs.SetInt(LOCK_RECORD_PREFIX + (i + 1).ToString(), 1);
            PlayerPrefs.SetInt(SCORE_RECORD_PREFIX + (i + 1).ToString(), 0);
            PlayerPrefs.SetInt(STAR_RECORD_PREFIX + (i + 1).ToString(), 0);
        }
        PlayerPrefs.SetInt(FIRST_LAUNCH_RECORD_PREFIX, 0);
        PlayerPrefs.Save();
        GameBottomBannerView.GetInstance().ResetBoostData();
    }
    
    public void ResetAllStages()
    {
    }
    
    /// <summary>
    /// Reloads stage s with the same sequence as GotoStage but leaves UserManager's stage
    /// unchanged. This matters for GetStageParams' stage-41 colour override, which reads
    /// UserManager.
    /// </summary>
    public void ReInitStageData(int s)
    {
        _currentStage = s;
		
		row = GameEngine.GetInstance ().row;
		colum = GameEngine.GetInstance ().colum;
		
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor,
            ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, ref _stageDataPao, ref _stageDataChain, out _stageMode, out _stageMoves, out _cubeTypeCount);
		
        _stageOrigMoves = _stageMoves;
		
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
		
        GetStageParams();
    }
    
    /// <summary>
    /// Counts columns from the left in which every cell is code 1 (BackgroundWallSingle) and stops
    /// at the first column holding anything else. If columns 0 and 1 are all wall and column 2 is
    /// not, the result is 2. A board that is wall everywhere returns the full column count.
    /// </summary>
    public int GetLeftGap()
    {

		int gap = 0;
        for (int i = 0; i < GameEngine.GetInstance().colum; i++)
        {
            for (int oRow = 0; oRow < GameEngine.GetInstance().row; oRow++) {
                if (!BackgroundWallSingle(oRow, i))
                {
                    return gap;
                }
            }
            gap++;
        }
		return gap;
    }
    
    /// <summary>
    /// Mirror of GetLeftGap, scanning from the last column inward.
    /// </summary>
    public int GetRightGap()
    {
        int gap = 0;
        for (int i = GameEngine.GetInstance().colum - 1; i >= 0; i--)
        {
            for (int oRow = 0; oRow < GameEngine.GetInstance().row; oRow++)
            {
                if (!BackgroundWallSingle(oRow, i))
                {
                    return gap;
                }
            }
            gap++;
        }
        return gap;
    }
    
    /// <summary>
    /// Scans rows from the highest index down, so the board's top is the row with index row - 1.
    /// Each fully walled row adds one until a row with any other cell is found.
    /// </summary>
    public int GetTopGap()
    {
        int gap = 0;
        for (int oRow = GameEngine.GetInstance().row - 1; oRow >= 0; oRow--)
        {

            
            for (int i = 0; i < GameEngine.GetInstance().colum; i++)
            {
                if (!BackgroundWallSingle(oRow, i))
                {
                    return gap;
                }
            }
            gap++;
        }
        return gap;
    }
    
	/// <summary>
	/// Scans from row 0 upward, the opposite end from GetTopGap.
	/// </summary>
	public int GetBottomGap()
    {
        int gap = 0;
        for (int oRow = 0; oRow < GameEngine.GetInstance().row; oRow++) {
            for (int i = 0; i < GameEngine.GetInstance().colum; i++) {
                if (!BackgroundWallSingle(oRow, i))
                {
                    return gap;
                }
            }
            gap++;
        }
        return gap;
    }
    
    /// <summary>
    /// UserManager's stage is set before loading because GetStageParams reads it for the stage-41
    /// colour override. GameEngine's size is read first and replaced by StageData's after the load.
    /// </summary>
    public void GotoStage(int stage)
    {
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        _currentStage = stage;
        UserManager.GetInstance().Stage = _currentStage;
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, 
            ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, ref _stageDataPao, ref _stageDataChain, out _stageMode, out _stageMoves, out _cubeTypeCount);
        
        _stageOrigMoves = _stageMoves;
		
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
        
        GetStageParams();
    }
    
    /// <summary>
    /// Adds one to _currentStage, updates UserManager, then reloads exactly as GotoStage does.
    /// </summary>
    public void GotoNextStage()
    {
        _currentStage++;
        row = GameEngine.GetInstance().row;
        colum = GameEngine.GetInstance().colum;
        
        UserManager.GetInstance().Stage = _currentStage;
        wallNum = StageData.GetInstance().GetStageData(_currentStage, ref _stageData, ref _stageDataArrow, ref _stageDataBorder, ref _stageDataColor, 
            ref _stageDataVolution, ref _stageDataSand, ref _stageDataMud, ref _stageDataPao, ref _stageDataChain, out _stageMode, out _stageMoves, out _cubeTypeCount);
        
        _stageOrigMoves = _stageMoves;
        row = GameEngine.GetInstance().row = StageData.GetInstance().GetStageRow();
        colum = GameEngine.GetInstance().colum = StageData.GetInstance().GetStageColum();
        GetStageParams();
    }
    
    public int GetToppestRow()
    {
		
        return StageData.GetInstance().GetToppestRow();

    }
    
    public int GetBottomRow()
    {
        return StageData.GetInstance().GetBottomRow();

    }
    
    /// <summary>
    /// Resets per-stage targets and counters according to _stageMode, so it must run after
    /// GetStageData. Score targets load for every mode, and all four slot flags are cleared first.
    /// Counters that the chosen mode's case does not reset keep their values from earlier stages.
    /// </summary>
    public void GetStageParams()
    {
        StageData.GetInstance().GetStageTargetScore(out _targetScore, out _fullScore);
        _gatherTarget1Enabel = _gatherTarget2Enabel = _gatherTarget3Enabel = _gatherTarget4Enabel = false;

        switch (_stageMode) {
        // Score stages need nothing beyond the score targets already read above.
        case StageManager.STAGE_MODE_SCORE:
            StageData.GetInstance().GetStageTargetScore(out _targetScore, out _fullScore);
            break;
        case StageManager.STAGE_MODE_GATHER:
            _gatherNum1 = 0;
            _gatherNum2 = 0;
            _gatherNum3 = 0;
            _gatherNum4 = 0;
            // Flags follow the raw targets: a target above 0 enables its slot. A stage with
            // targets 20, 0, 15, 0 enables slots 1 and 3 only.
            StageData.GetInstance().GetStageGatherTarget(out _gatherTarget1, out _gatherTarget2, out _gatherTarget3, out _gatherTarget4);
            if (_gatherTarget1 > 0)
                _gatherTarget1Enabel = true;
            else
                _gatherTarget1Enabel = false;

            if (_gatherTarget2 > 0)
                _gatherTarget2Enabel = true;
            else
                _gatherTarget2Enabel = false;
            
            if (_gatherTarget3 > 0)
                _gatherTarget3Enabel = true;
            else
                _gatherTarget3Enabel = false;
            
            if (_gatherTarget4 > 0)
                _gatherTarget4Enabel = true;
            else
                _gatherTarget4Enabel = false;

            // Gather stages also load the enemy target, which GetGatherTarget returns for enemy
            // slot types, and reset rescue progress together with its credits.
            _targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
            _rescueNum = 0;
            _targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2, out _rescueCredit3, out _rescueCredit4);
            break;
        // Boss setup: the collected count goes back to 0, and the raw target and the three
        // damaging cube types come from StageData.
        case StageManager.STAGE_MODE_BOSS:
            _bossCubeNum = 0;
			_bossTarget = StageData.GetInstance ().GetBossTarget ();
			
            _bossCubeType1 = StageData.GetInstance ().GetBossCubeType(1);
            _bossCubeType2 = StageData.GetInstance ().GetBossCubeType(2);
            _bossCubeType3 = StageData.GetInstance ().GetBossCubeType(3);

            break;
            
        // Diamond stages reset the diamond count and load the target that TargetDiamondNum returns
        // in this mode.
        case StageManager.STAGE_MODE_DIAMOND:
            _diamondNum = 0;
            _targetDiamondNum = StageData.GetInstance().GetDiamondTarget();
            break;
        // Mushroom, enemy, egg, flower and pig stages each load their own target, resetting the
        // count where one is kept here. STAGE_MODE_MUD_CLEAR has no case and falls to default.
        case StageManager.STAGE_MODE_MUSHROOM:
            _targetMushroomNum = StageData.GetInstance().GetMushroomTarget();
            break;
        case StageManager.STAGE_MODE_ENEMY:
            _targetEnemyNum = StageData.GetInstance().GetEnemyTarget();
            break;
        case StageManager.STAGE_MODE_EGG:
            _eggNum = 0;
            _targetEggNum = StageData.GetInstance().GetEggTarget();
            break;
        case StageManager.STAGE_MODE_FLOWER:
            _flowerNum = 0;
            _targetFlowerNum = StageData.GetInstance().GetFlowerTarget();
            break;
        case StageManager.STAGE_MODE_PIG:
            _pigNum = 0;
            _targetPigNum = StageData.GetInstance().GetPigTarget();
            break;
        // Both rescue modes share one setup: the count goes to 0, and the target plus four credits
        // come from StageData.
        case StageManager.STAGE_MODE_RESCUE:
        case StageManager.STAGE_MODE_RESCUE_FROM_MUD:
            _rescueNum = 0;
            _targetRescueNum = StageData.GetInstance().GetRescueTarget(out _rescueCredit1, out _rescueCredit2, out _rescueCredit3, out _rescueCredit4);
            break;
        // Fresh arrays each time, so nothing carries over from an earlier colour-sequence stage.
        // Random.Range with integers excludes the upper bound, so the + 1 makes cube types run
        // from 1 to _cubeTypeCount inclusive: with 5 types, values 1 to 5.
        case StageManager.STAGE_MODE_COLOR_SQE:
            _colorSeqCount = 0;
            _colorSeq = new int[MAX_COLOR_SEQ_COUNT];
			_colorSeqCubeType = new int[MAX_COLOR_SEQ_COUNT];
            _targetColorSeqCount = StageData.GetInstance().GetColorSeq();
			for (int i=0; i < MAX_COLOR_SEQ_COUNT; i++)
				_colorSeqCubeType[i] = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
		
            // Stage 41 overrides the first three random types with 3, 2 and 1. The check reads
            // UserManager's stage, which GotoStage and GotoNextStage set before loading.
            if (UserManager.GetInstance().Stage == 41)
            {
                _colorSeqCubeType[0] = 3;
                _colorSeqCubeType[1] = 2;
                _colorSeqCubeType[2] = 1;
            }
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Compares against GameEngine's slot types with no range filter. CubeTypeInGather instead
    /// reads StageData's types and rejects codes above 7.
    /// </summary>
    public bool IsCubeTypeInGather(int cType)
    {
        if (cType == GameEngine.GetInstance().GetGatherType(1)) {
            return true;
        } else if (cType == GameEngine.GetInstance().GetGatherType(2)) {
            return true;
        } else if (cType == GameEngine.GetInstance().GetGatherType(3)) {
            return true;
        } else if (cType == GameEngine.GetInstance().GetGatherType(4)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Matches any of the three boss cube types loaded for the current boss stage.
    /// </summary>
    public bool IsCubeTypeForBoss(int cType)
    {
        if (cType == _bossCubeType1) {
            return true;
        } else if (cType == _bossCubeType2) {
            return true;
        } else if (cType == _bossCubeType3) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Shows remaining over target, with the remaining amount floored at 0. A target of 120 with
    /// 150 collected shows 0/120.
    /// </summary>
    public string GetBossLifeString()
    {
		int pTmp = BossTarget - _bossCubeNum;
		if (pTmp < 0) pTmp = 0;
        return pTmp.ToString () + "/" + BossTarget;
    }
    /// <summary>
    /// Returns 100 before any hit and 0 only once the target is reached. In between, the integer
    /// percentage is raised to at least 1: with a target of 120 and 119 collected, 1 * 100 / 120 =
    /// 0 becomes 1. AddGatherTypeN relies on 0 appearing only at the target to trigger the death
    /// effect.
    /// </summary>
    public int GetBossLifePercent()
    {
        if (_bossCubeNum <= 0)
            return 100;
        if (_bossCubeNum >= BossTarget)
            return 0;
        int pValue = (BossTarget - _bossCubeNum) * 100 / BossTarget;
        if (pValue <= 0)
            pValue = 1;
        return pValue;
    }

    public int GetBossCubeNum()
    {
        return _bossCubeNum;
    }
    
	public int GetBossTarget ()
	{
		return BossTarget;
	}
	
    /// <summary>
    /// Slot index 1 to 3. A slot is enabled only when its type lies in 1 to 7, so 0 or a special
    /// code disables it.
    /// </summary>
    public bool BossCubeEnable(int index)
    {
        switch (index) {
        case 1:
            if (_bossCubeType1 >= 1 && _bossCubeType1 <= 7)
                return true;
            break;
        case 2:
            if (_bossCubeType2 >= 1 && _bossCubeType2 <= 7)
                return true;
            break;
        case 3:
            if (_bossCubeType3 >= 1 && _bossCubeType3 <= 7)
                return true;
            break;    
        }
        return false;
    }
    
    /// <summary>
    /// Indexes 1 and 2 pick their own slots; any other index, including 0, returns the third type.
    /// </summary>
    public int GetBossCubeType(int index)
    {
		if (index == 1)
            return _bossCubeType1;
		if (index == 2)
            return _bossCubeType2;
		return _bossCubeType3;
    }
    
    public int WallBlockNum {
        get {
            return 0;
        }
    }

    public int CurrentStage {
        get {
            return _currentStage;
        }
    }

    /// <summary>
    /// Every grid predicate first returns false, and every grid setter first does nothing, for
    /// coordinates outside the current row by colum area, so callers can probe neighbours past the
    /// board edge without guarding. x is the row index and y the column index. This one tests code
    /// 59.
    /// </summary>
    public bool BackgroundSun(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 59;
    }
	
    /// <summary>
    /// Code 64, the same value the diamond gather checks compare slot types against.
    /// </summary>
    public bool BackgroundKey(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 64;
    }
    /// <summary>
    /// Code 1; GetLeftGap and the other gap methods use this test to find fully walled edges.
    /// </summary>
    public bool BackgroundWallSingle(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 1;
    }
    /// <summary>
    /// Treats both code 1 and code 59, the code BackgroundSun tests, as blocking wall.
    /// </summary>
    public bool BackgroundBlockWall(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 1 || _stageData[x, y] == 59;
    }

    /// <summary>
    /// True for the five plain mushroom codes 8 to 12 and for the twenty mushroom-in-mud codes 39
    /// to 58, which the BackgroundBlankMushroomNMudM methods test one by one.
    /// </summary>
    public bool BackgroundMushroomAll(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        if (_stageData[x, y] == 8 || _stageData[x, y] == 9 || _stageData[x, y] == 10 || _stageData[x, y] == 11 || _stageData[x, y] == 12)
            return true;
        else if (
            _stageData[x, y] == 39 ||
            _stageData[x, y] == 40 ||
            _stageData[x, y] == 41 ||
            _stageData[x, y] == 42 ||
            _stageData[x, y] == 43 ||
            _stageData[x, y] == 44 ||
            _stageData[x, y] == 45 ||
            _stageData[x, y] == 46 ||
            _stageData[x, y] == 47 ||
            _stageData[x, y] == 48 ||
            _stageData[x, y] == 49 ||
            _stageData[x, y] == 50 ||
            _stageData[x, y] == 51 ||
            _stageData[x, y] == 52 ||
            _stageData[x, y] == 53 ||
            _stageData[x, y] == 54 ||
            _stageData[x, y] == 55 ||
            _stageData[x, y] == 56 ||
            _stageData[x, y] == 57 ||
            _stageData[x, y] == 58
            )
        {
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// Returns the raw code, or -2 for any coordinate off the board, so callers can compare codes
    /// without a separate bounds check.
    /// </summary>
    public int GetBackgroundBlockType(int x, int y)
    {
        if (x < 0 || x >= row)
            return -2;
        if (y < 0 || y >= colum)
            return -2;
        return _stageData[x, y];
    }
    
    /// <summary>
    /// Mushroom stages 1 to 5 use codes 8 to 12. Each has a matching setter that overwrites the
    /// cell with that stage's code.
    /// </summary>
    public bool BackgroundMushroom1(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 8;
    }
    
    public void SetBackgroundMushroom1(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 8;
    }
    
    public bool BackgroundMushroom2(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 9;
    }
    
    public void SetBackgroundMushroom2(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 9;
    }
    
    public bool BackgroundMushroom3(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 10;
    }
    
    public void SetBackgroundMushroom3(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 10;
    }
    
    public bool BackgroundMushroom4(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 11;
    }
    
    public void SetBackgroundMushroom4(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 11;
    }
    
    public bool BackgroundMushroom5(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 12;
    }
    
    public void SetBackgroundMushroom5(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 12;
    }
    
    /// <summary>
    /// Code 2; SetBackgroundGold writes it.
    /// </summary>
    public bool BackgroundBlockGold(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 2;
    }
	
    /// <summary>
    /// Records N collected items of a type. On boss stages, a boss cube type first adds N to the
    /// boss count and triggers one boss reaction. Then every gather slot whose GameEngine type
    /// matches gets N added and shows its effect. Finally victory or loss is checked, and the
    /// banner and score display are refreshed.
    /// </summary>
    public void AddGatherTypeN(int type, int N)
    {
        if (StageMode == STAGE_MODE_BOSS) {
            if (type == _bossCubeType1 || type == _bossCubeType2 || type == _bossCubeType3) {
				// Life percentage is taken before and after the hit, so only crossing a threshold
				// triggers a reaction. With a target of 100, going from 35 to 45 collected moves
				// life from 65 to 55 and shows the angry reaction.
				int pBossLifePercent = GetBossLifePercent ();
                _bossCubeNum += N;
				int pBossLifePercentNew = GetBossLifePercent ();
				// Only the first matching threshold fires, because of the else-if chain. A hit
				// moving life from 70 to 10 crosses both 60 and 20 but shows only the angry
				// reaction. A hit that crosses no threshold shows the plain hit reaction and
				// banner effect.
				if (pBossLifePercent > 60 && pBossLifePercentNew <= 60) {
					BossManager.GetInstance ().ShowBossAngry ();
				} else if (pBossLifePercent > 20 && pBossLifePercentNew <= 20) {
					BossManager.GetInstance().ShowBossYun();
				} else if (pBossLifePercent > 0 && pBossLifePercentNew <= 0) {
					BossManager.GetInstance().ShowBossDie();
				} else {
					BossManager.GetInstance().ShowBossHitted();
					GameTopBannerView.GetInstance().ShowBossHitEffect();
				}
            }
        }
		
        // Slots are tested independently, so a type assigned to two slots raises both counters and
        // shows both effects.
        if (type == GameEngine.GetInstance().GetGatherType(1)) {
            _gatherNum1 += N;
            GameTopBannerView.GetInstance().ShowGatherEffect(1);
        }
        if (type == GameEngine.GetInstance().GetGatherType(2)) {
            _gatherNum2 += N;
            GameTopBannerView.GetInstance().ShowGatherEffect(2);
        }
        if (type == GameEngine.GetInstance().GetGatherType(3)) {
            _gatherNum3 += N;
            GameTopBannerView.GetInstance().ShowGatherEffect(3);
        }
        if (type == GameEngine.GetInstance().GetGatherType(4)) {
            _gatherNum4 += N;
            GameTopBannerView.GetInstance().ShowGatherEffect(4);
        }
		// Victory is checked first. CheckLose returns false on every path, so the else branch
		// never calls GameLosePending; its effect is to arm the delayed check that Update
		// finishes.
		if (CheckVictory ()) {
			GameEngine.GetInstance ().GameVictoryPending ();
		} else if (CheckLose ()) {
			GameEngine.GetInstance ().GameLosePending ();
		}
		
		// The banner and score refresh run after the win and lose checks, whatever their outcome.
		GameTopBannerView.GetInstance().UpdateTargetObj();
        GameView.GetInstance().UpdateScoreTo( CaculateScores());
    }
	
    /// <summary>
    /// Single-item version: adds 1 to each matching slot counter without boss damage or slot
    /// effects, then runs the same win, lose and display steps as AddGatherTypeN.
    /// </summary>
    public void AddGatherType(int type)
    {
        if (type == GameEngine.GetInstance().GetGatherType(1)) {
            _gatherNum1++;
        }
        if (type == GameEngine.GetInstance().GetGatherType(2)) {
            _gatherNum2++;
        }
        if (type == GameEngine.GetInstance().GetGatherType(3)) {
            _gatherNum3++;
        }
        if (type == GameEngine.GetInstance().GetGatherType(4)) {
            _gatherNum4++;
        }
		if (CheckVictory ()) {
			GameEngine.GetInstance ().GameVictoryPending ();
		} else if (CheckLose ()) {
			GameEngine.GetInstance ().GameLosePending ();
		}
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
        GameView.GetInstance().UpdateScoreTo( CaculateScores());
    }
    
	/// <summary>
	/// Each IsGather method below asks StageData for the four slot types and returns true as soon
	/// as one equals the method's code, here 606. They differ only in the code tested.
	/// </summary>
	public bool IsGatherChain ()
	{
		if (606 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (606 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (606 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (606 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherMud ()
	{
		if (18 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (18 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (18 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (18 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherPao ()
	{
		if (789 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (789 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (789 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (789 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherSand ()
	{
		if (664 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (664 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (664 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (664 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Matches code 22 or 23 in any slot; IsGatherRescue and IsGatherRescueInMud test those two
	/// codes separately.
	/// </summary>
	public bool IsGatherTrapped ()
	{
		if (22 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		
		if (23 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherCube6 ()
	{
		if (6 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (6 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (6 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (6 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherFlower ()
	{
		if (38 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (38 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (38 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (38 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherMusk ()
	{	
		if (602 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (602 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (602 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (602 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Any of the three enemy codes 24, 25 or 26 in any slot counts.
	/// </summary>
	public bool IsGatherEnemy ()
	{
		if (24 == StageData.GetInstance ().GetGatherType (1) || 25 == StageData.GetInstance ().GetGatherType (1) || 26 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (24 == StageData.GetInstance ().GetGatherType (2) || 25 == StageData.GetInstance ().GetGatherType (2) || 26 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (24 == StageData.GetInstance ().GetGatherType (3) || 25 == StageData.GetInstance ().GetGatherType (3) || 26 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (24 == StageData.GetInstance ().GetGatherType (4) || 25 == StageData.GetInstance ().GetGatherType (4) || 26 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherUFO () {
		if (751 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (751 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (751 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (751 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherHat () {
		if (752 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (752 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (752 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (752 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherBowling () {
		if (765 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (765 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (765 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (765 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherPan () {
		if (769 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (769 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (769 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (769 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherBear () {
		if (773 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (773 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (773 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (773 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherWindmill () {
		if (759 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (759 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (759 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (759 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherPiggy () {
		if (747 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (747 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (747 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (747 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherSpreadIce () {
		if (787 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (787 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (787 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (787 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Tests code 663, the same code IsGather5Power tests.
	/// </summary>
	public bool IsGatherSuperBlock () {
		if (663 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (663 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (663 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (663 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherBomb5 () {
		if (786 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (786 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (786 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (786 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherEggy () {
		if (763 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (763 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (763 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (763 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherMushroom () {
		if (8 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (8 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (8 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (8 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherFoam () {
		if (666 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (666 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (666 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (666 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherFoamFix () {
		if (702 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (702 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (702 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (702 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Any of codes 32 to 35 in a slot counts. CheckStage and GetGatherBirtStartType build on this
	/// test.
	/// </summary>
	public bool IsGatherBird () {
		if (35 == StageData.GetInstance ().GetGatherType (1) || 34 == StageData.GetInstance ().GetGatherType (1) || 33 == StageData.GetInstance ().GetGatherType (1) || 32 == StageData.GetInstance ().GetGatherType (1) )
			return true;
		if (35 == StageData.GetInstance ().GetGatherType (2) || 34 == StageData.GetInstance ().GetGatherType (2) || 33 == StageData.GetInstance ().GetGatherType (2) || 32 == StageData.GetInstance ().GetGatherType (2) )
			return true;
		if (35 == StageData.GetInstance ().GetGatherType (3) || 34 == StageData.GetInstance ().GetGatherType (3) || 33 == StageData.GetInstance ().GetGatherType (3) || 32 == StageData.GetInstance ().GetGatherType (3) )
			return true;
		if (35 == StageData.GetInstance ().GetGatherType (4) || 34 == StageData.GetInstance ().GetGatherType (4) || 33 == StageData.GetInstance ().GetGatherType (4) || 32 == StageData.GetInstance ().GetGatherType (4) )
			return true;
		
		return false;
	}
	
	public bool IsGatherCandy () {
		if (716 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (716 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (716 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (716 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
    /// <summary>
    /// Delegates to StageData; CheckStage logs the result of the same query.
    /// </summary>
    public bool IsBirthBall()
    {
        return StageData.GetInstance().IsBirthBall();
    }

    public bool IsGatherBall()
    {
        if (745 == StageData.GetInstance().GetGatherType(1))
            return true;
        if (745 == StageData.GetInstance().GetGatherType(2))
            return true;
        if (745 == StageData.GetInstance().GetGatherType(3))
            return true;
        if (745 == StageData.GetInstance().GetGatherType(4))
            return true;

        return false;
    }

	public bool IsGather5Power() {
		if (663 == StageData.GetInstance().GetGatherType(1))
			return true;
		if (663 == StageData.GetInstance().GetGatherType(2))
			return true;
		if (663 == StageData.GetInstance().GetGatherType(3))
			return true;
		if (663 == StageData.GetInstance().GetGatherType(4))
			return true;
		
		return false;
	}
	
	public bool IsGatherRescue ()
	{
		if (22 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (22 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherRescueInMud ()
	{
		if (23 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (23 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	public bool IsGatherDiamond ()
	{
		if (64 == StageData.GetInstance ().GetGatherType (1))
			return true;
		if (64 == StageData.GetInstance ().GetGatherType (2))
			return true;
		if (64 == StageData.GetInstance ().GetGatherType (3))
			return true;
		if (64 == StageData.GetInstance ().GetGatherType (4))
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Codes above 7 return false before any slot is read, so only plain types up to 7 can match.
	/// Slot types come from StageData here, not GameEngine.
	/// </summary>
	public bool CubeTypeInGather (int cType)
	{
		if (cType > 7)
			return false;
		
		if (cType == StageData.GetInstance ().GetGatherType (1)) {
			return true;
		} else if (cType == StageData.GetInstance ().GetGatherType (2)) {
			return true;
		} else if (cType == StageData.GetInstance ().GetGatherType (3)) {
			return true;
		} else if (cType == StageData.GetInstance ().GetGatherType (4)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Resolves the required amount for a slot. Spread ice (787) uses GameEngine's live count.
	/// Flower, musk, chain, sand, mushroom and cloud wall slots use StageData's stage totals, and
	/// enemy slots use TargetEnemyNum. Mud (18) takes the larger of the slot target and StageData's
	/// mud total: slot 10 with mud 14 gives 14. Any other type returns the raw slot target, or 0
	/// for an index outside 1 to 4.
	/// </summary>
	public int GetGatherTarget (int ii)
	{
		if (GetGatherType (ii) == 787) {
			return GameEngine.GetInstance ().CubeSpreadIceNum();
		}
		if (GetGatherType (ii) == 38) {
			return StageData.GetInstance ().GetFlowerTarget ();
		} else if (GetGatherType (ii) == 602 || GetGatherType (ii) == 603 || GetGatherType (ii) == 604 || GetGatherType (ii) == 605) {
			return StageData.GetInstance ().GetMuskTarget ();
		} else if (GetGatherType (ii) == 606) {
			return StageData.GetInstance ().GetChainedTarget ();
		} else if (GetGatherType (ii) == 664) {
			return StageData.GetInstance ().GetTargetSand ();
		} else if (GetGatherType (ii) == 8) {
			return StageData.GetInstance ().GetMushroomTarget ();
		} else if (GetGatherType (ii) == 96) {
			return StageData.GetInstance ().GetCloudWallTarget ();
		} else if (GetGatherType (ii) == 26 || GetGatherType (ii) == 25 || GetGatherType (ii) == 24) {
			return TargetEnemyNum;
		} else if (GetGatherType (ii) == 18) {
			int pTlTarget = GetTargetMud ();
			if (ii == 1) {
				if (_gatherTarget1 <= pTlTarget )
					return pTlTarget;
				return _gatherTarget1;
			} else if (ii == 2) {
				if (_gatherTarget2 <= pTlTarget )
					return pTlTarget;
				return _gatherTarget2;
			} else if (ii == 3) {
				if (_gatherTarget3 <= pTlTarget )
					return pTlTarget;
				return _gatherTarget3;
			} else if (ii == 4) {
				if (_gatherTarget4 <= pTlTarget )
					return pTlTarget;
				return _gatherTarget4;
			}
		}
		
		if (ii == 1)
			return _gatherTarget1;
		if (ii == 2)
			return _gatherTarget2;
		if (ii == 3)
			return _gatherTarget3;
		if (ii == 4)
			return _gatherTarget4;
		return 0;
	}
	
	/// <summary>
	/// Flower, musk, chained, mushroom, foam, foam-fix and cloud wall counts come live from
	/// GameEngine. GetGatherNum turns some of them into progress by subtracting them from the stage
	/// target.
	/// </summary>
	public int GetCurrentFlowerNum ()
	{
		return GameEngine.GetInstance ().GetFlowerNum ();
	}
	 
	/// <summary>
	/// Counts sand-layer cells holding 664 or 665 over the current board. GetGatherNum subtracts
	/// this from the stage's sand target.
	/// </summary>
	public int GetCurrentSandNum ()
	{
		int pSand = 0;
		for (int i = 0; i < row; i++)
			for (int j = 0; j < colum; j++) {
				if (_stageDataSand [i, j] == 664 || _stageDataSand [i, j] == 665) {
					pSand++;
				}
			}
		return pSand;
	}
	
	public int GetCurrentMuskNum ()
	{
		return GameEngine.GetInstance ().GetMuskNum ();
	}
	
	public int GetCurrentChainedNum ()
	{
		return GameEngine.GetInstance ().GetChainedNum ();
	}
	
	public int GetCurrentMushroomNum ()
	{
		return GameEngine.GetInstance ().GetMushroomNum ();
	}

	public int GetCurrentFoamNum ()
	{
		return GameEngine.GetInstance ().GetFoamNum ();
	}
	
	public int GetCurrentFoamFixNum ()
	{
		return GameEngine.GetInstance ().GetFoamFixNum ();
	}
	
	public int GetCurrentCloudWallNum () {
		return GameEngine.GetInstance ().GetCloudWallNum ();
	}

	/// <summary>
	/// Returns true whenever no gather bullet sprite is in flight. While some are flying, every
	/// slot is updated except mud slots (type 18).
	/// </summary>
	public bool NeedUpdateTargetObjs (int ii)
	{
		if (GameEngine.GetInstance ().FlyingGatherBulletSpriteNum <= 0)
			return true;
		if (GetGatherType (ii) == 18)
			return false;
		return true;
	}
	
	/// <summary>
	/// Progress for a slot. Types counted on the board report the stage target minus the current
	/// count: a flower target of 8 with 3 flowers left gives 5. Spread ice always reports 0, so
	/// with GetGatherTarget returning the live ice count, that slot is met only when GameEngine
	/// reports 0. Other types, mud included, return the slot counter, or 0 for an index outside 1
	/// to 4.
	/// </summary>
	public int GetGatherNum (int ii)
	{
		if (GetGatherType (ii) == 787) {
			return 0;
		}
		if (GetGatherType (ii) == 38) {
			return StageData.GetInstance ().GetFlowerTarget () - GetCurrentFlowerNum ();
		} else if (GetGatherType (ii) == 602 || GetGatherType (ii) == 603 || GetGatherType (ii) == 604 || GetGatherType (ii) == 605) {
			return StageData.GetInstance ().GetMuskTarget () - GetCurrentMuskNum ();
		} else if (GetGatherType (ii) == 606) {
			return StageData.GetInstance ().GetChainedTarget() - GetCurrentChainedNum();
		} else if (GetGatherType (ii) == 664) {
			return StageData.GetInstance ().GetTargetSand() - GetCurrentSandNum ();
		} else if (GetGatherType (ii) == 8) {
			return StageData.GetInstance().GetMushroomTarget() - GetCurrentMushroomNum ();
		} else if (GetGatherType (ii) == 96) {
			return StageData.GetInstance().GetCloudWallTarget() - GetCurrentCloudWallNum ();
		} else if (GetGatherType (ii) == 26 || GetGatherType (ii) == 25 || GetGatherType (ii) == 24) {
			// Enemy progress is the enemy target minus the live enemy count, so it rises as
			// enemies are cleared.
			return TargetEnemyNum - EnemyNum ;
		}
		
		
		if (ii == 1)
			return _gatherNum1;
		if (ii == 2)
			return _gatherNum2;
		if (ii == 3)
			return _gatherNum3;
		if (ii == 4)
			return _gatherNum4;
		return 0;
	}
	
	/// <summary>
	/// The stage totals below are read from StageData on each call, not cached; GetGatherTarget
	/// uses GetTargetMud for mud slots.
	/// </summary>
	public int GetTargetMud ()
	{
		return StageData.GetInstance ().GetStageTargetMud ();
	}
	
	public int GetTargetFoam ()
	{
		return StageData.GetInstance ().GetStageTargetFoam ();
	}
    public int GetTargetFoamFix()
    {
        return StageData.GetInstance().GetStageTargetFoamFix();
    }
    public int GetStageKeyNum()
    {
        return StageData.GetInstance().GetStageKeyNum();
    }
	
	/// <summary>
	/// Counts cells in three mud families of the main grid: codes 18 to 21, the mushroom-in-mud
	/// codes 39 to 58 and the chain-in-mud codes 66 to 85. Other mud combinations, such as cloud
	/// wall mud 99 to 110 or musk mud 607 to 618, are not included.
	/// </summary>
	public int GetMudNum ()
	{
		int pNumMud = 0;
		for (int i = 0; i < row; i++)
			for (int j = 0; j < colum; j++) {
				if (_stageData [i, j] == 18 || _stageData [i, j] == 19 || _stageData [i, j] == 20 || _stageData [i, j] == 21 || _stageData [i, j] == 39 || _stageData [i, j] == 40 || _stageData [i, j] == 41 || _stageData [i, j] == 42 || _stageData [i, j] == 43 || _stageData [i, j] == 44 || _stageData [i, j] == 45 || _stageData [i, j] == 46 || _stageData [i, j] == 47 || _stageData [i, j] == 48 || _stageData [i, j] == 49 || _stageData [i, j] == 50 || _stageData [i, j] == 51 || _stageData [i, j] == 52 || _stageData [i, j] == 53 || _stageData [i, j] == 54 || _stageData [i, j] == 55 || _stageData [i, j] == 56 || _stageData [i, j] == 57 || _stageData [i, j] == 58 || _stageData [i, j] == 66 || _stageData [i, j] == 67 || _stageData [i, j] == 68 || _stageData [i, j] == 69 || _stageData [i, j] == 70 || _stageData [i, j] == 71 || _stageData [i, j] == 72 || _stageData [i, j] == 73 || _stageData [i, j] == 74 || _stageData [i, j] == 75 || _stageData [i, j] == 76 || _stageData [i, j] == 77 || _stageData [i, j] == 78 || _stageData [i, j] == 79 || _stageData [i, j] == 80 || _stageData [i, j] == 81 || _stageData [i, j] == 82 || _stageData [i, j] == 83 || _stageData [i, j] == 84 || _stageData [i, j] == 85) {
					pNumMud++;
				}
			}
		return pNumMud;
	}
	
	/// <summary>
	/// Only the four plain mud codes 18 to 21; mud combined with other pieces is tested by its own
	/// methods.
	/// </summary>
	public bool BackgroundMudAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 18 || _stageData [x, y] == 19 || _stageData [x, y] == 20 || _stageData [x, y] == 21);
	}
		
	public bool BackgroundMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 18;
	}
	
	public bool BackgroundMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 19;
	}
	
	public bool BackgroundMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 20;
	}
	
	public bool BackgroundMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 21;
	}
	
	/// <summary>
	/// These setters write the plain mud codes 18 to 21 into the main grid.
	/// </summary>
	public void SetBackgroundMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 18;
	}
	
	public void SetBackgroundMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 19;
	}
	
	public void SetBackgroundMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 20;
	}
	
	public void SetBackgroundMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 21;
	}
	
	/// <summary>
	/// Returns -1 unless a bird type is gathered. Otherwise it returns the extended type of the
	/// first slot, in order 1 to 4, whose type is exactly 35. A stage gathering only codes 32 to 34
	/// passes the first test but still returns -1.
	/// </summary>
	public int GetGatherBirtStartType () {
		if(!IsGatherBird ()){
			return -1;
		}
		if (35 == StageData.GetInstance ().GetGatherType (1))
			return StageData.GetInstance ().GetGatherTypeEx (1);
		if (35 == StageData.GetInstance ().GetGatherType (2))
			return StageData.GetInstance ().GetGatherTypeEx (2);
		if (35 == StageData.GetInstance ().GetGatherType (3))
			return StageData.GetInstance ().GetGatherTypeEx (3);
		if (35 == StageData.GetInstance ().GetGatherType (4))
			return StageData.GetInstance ().GetGatherTypeEx (4);
		
		return -1;
	}
	
	/// <summary>
	/// Slot types here come from StageData, whereas AddGatherType, AddGatherTypeN and
	/// IsCubeTypeInGather read GameEngine's GetGatherType.
	/// </summary>
	public int GetGatherType (int i)
	{
		return StageData.GetInstance ().GetGatherType (i);
	}
	
	public void SetBackgroundGold (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 2;
	}
	
    public bool IsPendingCheckLose()
    {
		return checkLoseFlag;
    }
	
	/// <summary>
	/// Never reports a loss directly: every path returns false. When moves are at 0 or below,
	/// nothing is splashing, flying or moving, and game time is playing, it arms the delayed check
	/// and resets the count. Each such call therefore postpones the final CheckLoseDo by another 50
	/// Update calls.
	/// </summary>
	public bool CheckLose ()
	{
		// Local switch for the Debug.Log tracing below; setting it to true logs which guard made
		// the check return.
		bool pDe = false;
		if (GameEngine.GetInstance ().Splashing) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   return");
			return false;
		}
		if (GameEngine.GetInstance ().HavePowerFlying ()) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   HavePowerFlying");
			return false;
		}
		if (GameEngine.GetInstance ().HaveMovingCubesExBug ()) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   HaveMovingCubesExBug");
			return false;
		}
		if (GameEngine.GetInstance ().HaveGatherBulletFlying ()) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   HaveGatherBulletFlying");
			return false;
		}
		if (!GameEngine.GetInstance ().GameTimePlaying ()) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   GameTimePlaying");
			return false;
		}
		// Both counts are negative only when the stage was loaded with a negative move count; the
		// lose check is not armed then.
		if (_stageMoves < 0 && _stageOrigMoves < 0) {
			if (pDe)
				Debug.Log ("CheckLose    Splashing   _stageOrigMoves<0");
			return false;
		}
		// Zero counts as out of moves. The final decision is left to CheckLoseDo, which Update
		// runs after the delay and which checks the board again.
		if (_stageMoves <= 0) {
			if (pDe)
				Debug.Log ("CheckLose    pending check");
			
            checkLoseFlag = true;
            checkLoseFrameIndex = 0;
            return false;

		} else {
			if (pDe)
				Debug.Log ("CheckLose       _stageMoves>0");
		}
		return false;
	}
	
	/// <summary>
	/// Final decision after the delay. It repeats the splashing, power-flying and playing checks,
	/// uses HaveMovingCubes rather than the ExBug variant, and does not check gather bullets. It
	/// reports a loss only if moves are still 0 or below, so moves added during the delay cancel
	/// the loss.
	/// </summary>
	public bool CheckLoseDo ()
	{
		bool pDe = false;
		if (GameEngine.GetInstance ().Splashing) {
			if (pDe)
				Debug.Log ("CheckLoseDo    Splashing");
			return false;
		}
		
		if (GameEngine.GetInstance ().HavePowerFlying ()) {
			if (pDe)
				Debug.Log ("CheckLoseDo    HavePowerFlying");
			return false;
		}
		
		if (GameEngine.GetInstance ().HaveMovingCubes ()) {
			if (pDe)
				Debug.Log ("CheckLoseDo    HavePowerFlying");
			return false;
		}
		if (!GameEngine.GetInstance ().GameTimePlaying ()) {
			if (pDe)
				Debug.Log ("CheckLoseDo    HavePowerFlying");
			return false;
		}
		// True here is the only way the delayed path reports a loss; Update then calls
		// GameLosePending.
		if (_stageMoves <= 0) {
			if (pDe)
				Debug.Log ("CheckLoseDo    TRUE");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Checks only the enabled slots, without CheckVictory's splash and mode checks. With no slot
	/// enabled, as on stages that are not gather stages, it returns true.
	/// </summary>
	public bool IsVictory()
	{
        if (_gatherTarget1Enabel && GetGatherNum(1) < GetGatherTarget(1)) {
			return false;
        }
        if (_gatherTarget2Enabel && GetGatherNum(2) < GetGatherTarget(2)) {
			return false;
        }
        if (_gatherTarget3Enabel && GetGatherNum(3) < GetGatherTarget(3)) {
			return false;
        }
        if (_gatherTarget4Enabel && GetGatherNum(4) < GetGatherTarget(4)) {
			return false;
        }


		return true;
	}
	
	/// <summary>
	/// Returns false while GameEngine is splashing. Gather stages win when every enabled slot's
	/// progress reaches its resolved target, and boss stages when collected boss cubes reach
	/// BossTarget; every other mode returns false here.
	/// </summary>
	public bool CheckVictory ()
	{
		if (GameEngine.GetInstance ().Splashing) {
			return false;
		}
        switch (_stageMode) {
        case STAGE_MODE_GATHER:
            if (_gatherTarget1Enabel && GetGatherNum(1) < GetGatherTarget(1)) {
				return false;
            }
            if (_gatherTarget2Enabel && GetGatherNum(2) < GetGatherTarget(2)) {
			return false;
            }
            if (_gatherTarget3Enabel && GetGatherNum(3) < GetGatherTarget(3)) {
			return false;
            }
            if (_gatherTarget4Enabel && GetGatherNum(4) < GetGatherTarget(4)) {
			return false;
            }
			return true;
        case STAGE_MODE_BOSS:
            if (_bossCubeNum >= BossTarget) {
                return true;
            } else {
				return false;
            }
        default:
            return false;
        }
	}

    /// <summary>
    /// Clears the cell to code 0 and refreshes the target banner; it is the only grid setter here
    /// that touches the UI.
    /// </summary>
    public void SetBackgroundBlank(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
        _stageData[x, y] = 0;

		GameTopBannerView.GetInstance().UpdateTargetObj();
    }
    /// <summary>
    /// Codes 0, 13 and 22 all count as blank.
    /// </summary>
    public bool BackgroundBlockBlank(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 0 || _stageData[x, y] == 13 || _stageData[x, y] == 22;
    }
    public bool BackgroundBlockBlankTrappedFruit(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 22;
    }
    public bool BackgroundBlockTrappedInMudFruit(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 23;
    }
    public bool BackgroundBlockBlankNoCube(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 13;
    }
    /// <summary>
    /// Chain stages 1 to 5 are codes 3 to 7 in the main grid, each with a setter that writes its
    /// code.
    /// </summary>
    public bool BackgroundBlockChain1(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 3;
    }
	
	public void SetBackgroundChain1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 3;
	}
	
    public bool BackgroundBlockChain2(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 4;
    }
	public void SetBackgroundChain2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 4;
	}
	
    public bool BackgroundBlockChain3(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 5;
    }
	
	public void SetBackgroundChain3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 5;
	}
	
    public bool BackgroundBlockChain4(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 6;
    }
	
	public void SetBackgroundChain4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 6;
	}
	
    public bool BackgroundBlockChain5(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 7;
    }
	
	public void SetBackgroundChain5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 7;
	}
	
	public bool BackgroundBlockEnemy3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 26);
	}
	
	public bool BackgroundBlockEnemy2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 25);
	}
	
	public bool BackgroundBlockEnemy1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 24);
	}
	
	/// <summary>
	/// Includes the plain enemies 24 to 26 and the twelve enemy-in-mud codes 623 to 634.
	/// </summary>
	public bool BackgroundBlockEnemyAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 24 || _stageData [x, y] == 25 || _stageData [x, y] == 26 || _stageData [x, y] == 623 || _stageData [x, y] == 624 || _stageData [x, y] == 625 || _stageData [x, y] == 626 || _stageData [x, y] == 627 || _stageData [x, y] == 628 || _stageData [x, y] == 629 || _stageData [x, y] == 630 || _stageData [x, y] == 631 || _stageData [x, y] == 632 || _stageData [x, y] == 633 || _stageData [x, y] == 634);
	}
	
	/// <summary>
	/// Codes 14 to 17 mark blank no-cube cells with mud.
	/// </summary>
	public bool BackgroundBlankNoCubeMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 14;
	}
	
	public bool BackgroundBlankNoCubeMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 15;
	}
	
	public bool BackgroundBlankNoCubeMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 16;
	}
	
	public bool BackgroundBlankNoCubeMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 17;
	}
	
	/// <summary>
	/// Code 27.
	/// </summary>
	public bool BackgroundBlankFruitBug (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 27;
	}
	
	/// <summary>
	/// Bug chain codes 212 to 216; the bug mud codes 28 to 31 follow below.
	/// </summary>
	public bool BackgroundBugChain1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 212;
	}
	
	public bool BackgroundBugChain2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 213;
	}
	
	public bool BackgroundBugChain3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 214;
	}
	
	public bool BackgroundBugChain4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 215;
	}
	
	public bool BackgroundBugChain5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 216;
	}
	
	
	/// <summary>
	/// Bug mud codes 28 to 31.
	/// </summary>
	public bool BackgroundBugMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 28;
	}
	
	public bool BackgroundBugMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 29;
	}
	
	public bool BackgroundBugMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 30;
	}
	
	public bool BackgroundBugMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 31;
	}
	
	/// <summary>
	/// Code 32, one of the four codes IsGatherBird accepts as a slot type.
	/// </summary>
	public bool BackgroundBlockEgg1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 32;
	}
	
	/// <summary>
	/// Mushroom-in-mud codes form a grid: code = 39 + (mushroom - 1) * 4 + (mud - 1). Mushroom2Mud1
	/// is 43 and Mushroom5Mud4 is 58.
	/// </summary>
	public bool BackgroundBlankMushroom1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 39;
	}
	
	public bool BackgroundBlankMushroom1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 40;
	}
	
	public bool BackgroundBlankMushroom1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 41;
	}
	
	public bool BackgroundBlankMushroom1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 42;
	}
	
	public bool BackgroundBlankMushroom2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 43;
	}
	
	public bool BackgroundBlankMushroom2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 44;
	}
	
	public bool BackgroundBlankMushroom2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 45;
	}
	
	public bool BackgroundBlankMushroom2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 46;
	}
	
	public bool BackgroundBlankMushroom3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 47;
	}
	
	public bool BackgroundBlankMushroom3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 48;
	}
	
	public bool BackgroundBlankMushroom3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 49;
	}
	
	public bool BackgroundBlankMushroom3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 50;
	}
	
	public bool BackgroundBlankMushroom4Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 51;
	}
	
	public bool BackgroundBlankMushroom4Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 52;
	}
	
	public bool BackgroundBlankMushroom4Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 53;
	}
	
	public bool BackgroundBlankMushroom4Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 54;
	}
	
	public bool BackgroundBlankMushroom5Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 55;
	}
	
	public bool BackgroundBlankMushroom5Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 56;
	}
	
	public bool BackgroundBlankMushroom5Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 57;
	}
	
	public bool BackgroundBlankMushroom5Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 58;
	}
	
	/// <summary>
	/// Flower stages are codes 36 to 38; code 38 is also the flower gather slot type.
	/// </summary>
	public bool BackgroundFlower1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 36;
	}
	
	public bool BackgroundFlower2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 37;
	}
	
	public bool BackgroundFlower3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 38;
	}
	
	/// <summary>
	/// Pumpkin stages are codes 60 to 63, each with a setter.
	/// </summary>
	public bool BackgroundPumpkin1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 60;
	}
	public void SetBackgroundPumpkin1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 60;
	}
	
	public bool BackgroundPumpkin2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 61;
	}
	public void SetBackgroundPumpkin2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 61;
	}
	
	public bool BackgroundPumpkin3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 62;
	}
	public void SetBackgroundPumpkin3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 62;
	}

	public bool BackgroundPumpkin4 (int x, int y)
	{
		 if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 63;
	}
	public void SetBackgroundPumpkin4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageData [x, y] = 63;
	}
	
	/// <summary>
	/// Chain-in-mud codes: code = 66 + (chain - 1) * 4 + (mud - 1), so Chain1Mud1 is 66 and
	/// Chain5Mud4 is 85.
	/// </summary>
	public bool BackgroundChain1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 66;
	}
	
	public bool BackgroundChain1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 67;
	}
	
	public bool BackgroundChain1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 68;
	}
	
	public bool BackgroundChain1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 69;
	}
	
	public bool BackgroundChain2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 70;
	}
	
	public bool BackgroundChain2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 71;
	}
	
	public bool BackgroundChain2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 72;
	}
	
	public bool BackgroundChain2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 73;
	}
	
	public bool BackgroundChain3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 74;
	}
	
	public bool BackgroundChain3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 75;
	}
	
	public bool BackgroundChain3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 76;
	}
	
	public bool BackgroundChain3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 77;
	}
	
	public bool BackgroundChain4Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 78;
	}
	
	public bool BackgroundChain4Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 79;
	}
	
	public bool BackgroundChain4Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 80;
	}
	
	public bool BackgroundChain4Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 81;
	}
	
	public bool BackgroundChain5Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 82;
	}
	
	public bool BackgroundChain5Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 83;
	}
	
	public bool BackgroundChain5Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 84;
	}
	
	public bool BackgroundChain5Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 85;
	}
	
	/// <summary>
	/// Honey is 86 and the honey pots are 87 to 89.
	/// </summary>
	public bool BackgroundHoney (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 86;
	}
	
	public bool BackgroundHoneyPot1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 87;
	}
	
	public bool BackgroundHoneyPot2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 88;
	}
	
	public bool BackgroundHoneyPot3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 89;
	}
    /// <summary>
    /// Cloud chains are 90 to 92 and key cloud chains 93 to 95.
    /// </summary>
    public bool BackgroundCloudChain1(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 90;
    }

    public bool BackgroundCloudChain2(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 91;
    }
    
    public bool BackgroundCloudChain3(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 92;
    }

    public bool BackgroundKeyCloudChain1(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 93;
    }

    public bool BackgroundKeyCloudChain2(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 94;
    }

    public bool BackgroundKeyCloudChain3(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 95;
    }

    public bool BackgroundCloudWall1(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 96;
    }
    
    public bool BackgroundCloudWall2(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 97;
    }
    
    public bool BackgroundCloudWall3(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        return _stageData[x, y] == 98;
    }

    /// <summary>
    /// Accepts the three cloud wall codes 96 to 98, the same set CloudWallNum counts.
    /// </summary>
    public bool BackgroundCloudWallAll(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
        if (_stageData[x, y] == 96 || _stageData[x, y] == 97 || _stageData[x, y] == 98)
            return true;
        return false;
    }

	/// <summary>
	/// Cloud-wall-in-mud codes: code = 99 + (wall - 1) * 4 + (mud - 1), from 99 for Wall1Mud1 to
	/// 110 for Wall3Mud4.
	/// </summary>
	public bool BackgroundCloudWall1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 99;
	}
	
	public bool BackgroundCloudWall1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 100;
	}
	
	public bool BackgroundCloudWall1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 101;
	}
	
	public bool BackgroundCloudWall1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 102;
	}
	
	public bool BackgroundCloudWall2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 103;
	}
	
	public bool BackgroundCloudWall2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 104;
	}
	
	public bool BackgroundCloudWall2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 105;
	}
	
	public bool BackgroundCloudWall2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 106;
	}
	
	public bool BackgroundCloudWall3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 107;
	}
	
	public bool BackgroundCloudWall3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 108;
	}
	
	public bool BackgroundCloudWall3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 109;
	}
	
	public bool BackgroundCloudWall3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 110;
	}
	
	/// <summary>
	/// Bomb codes carry a counter. Each plain bomb kind spans 25 codes, and the counter is the
	/// offset plus 1, so code 115 is a first-kind bomb with counter 5. The out value is 0 whenever
	/// the method returns false, including off the board.
	/// </summary>
	public bool BackgroundBomb1 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData [x, y] >= 111 && _stageData [x, y] < 136;
		if (pI) {
			bombCounter = _stageData [x, y] - 111 + 1;
		}
		return pI;
	}
	
	/// <summary>
	/// The second bomb kind spans 136 to 160, so 140 gives counter 5; the third spans 161 to 185
	/// and the fifth 186 to 210.
	/// </summary>
	public bool BackgroundBomb2 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
        pI = _stageData[x, y] >= 136 && _stageData[x, y] < 161;
		if (pI) {
			bombCounter = _stageData [x, y] - 136 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
        pI = _stageData[x, y] >= 161 && _stageData[x, y] < 186;
		if (pI) {
			bombCounter = _stageData [x, y] - 161 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
        pI = _stageData[x, y] >= 186 && _stageData[x, y] < 211;
		if (pI) {
			bombCounter = _stageData [x, y] - 186 + 1;
		}
		return pI;
	}

	/// <summary>
	/// Chained bombs: each chain level starts 77 codes after the previous one (217, 294, 371, 448,
	/// 525). Each level holds three 25-code bomb ranges followed by a single code for the fifth
	/// bomb kind.
	/// </summary>
	public bool BackgroundBomb1Chain1 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
        pI = _stageData[x, y] >= 217 && _stageData[x, y] < 242;
		if (pI) {
			bombCounter = _stageData [x, y] - 217 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb2Chain1 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 242 && _stageData[x, y] < 267;
		if (pI) {
			bombCounter = _stageData [x, y] - 242 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3Chain1 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 267 && _stageData[x, y] < 292;
		if (pI) {
			bombCounter = _stageData [x, y] - 267 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5Chain1 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		// Single code 292, so the counter is always 1; the fifth-kind variants at later chain
		// levels are likewise single codes (369, 446, 523, 600).
		pI = _stageData[x, y] >= 292 && _stageData[x, y] < 293;
		if (pI) {
			bombCounter = _stageData [x, y] - 292 + 1;
		}
		return pI;
	}

	public bool BackgroundBomb1Chain2 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		// Chain level 2 bombs start at 294, two codes after the last level-1 code.
		pI = _stageData[x, y] >= 294 && _stageData[x, y] < 319;
		if (pI) {
			bombCounter = _stageData [x, y] - 294 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb2Chain2 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 319 && _stageData[x, y] < 344;
		if (pI) {
			bombCounter = _stageData [x, y] - 319 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3Chain2 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 344 && _stageData[x, y] < 369;
		if (pI) {
			bombCounter = _stageData [x, y] - 344 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5Chain2 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 369 && _stageData[x, y] < 370;
		if (pI) {
			bombCounter = _stageData [x, y] - 369 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb1Chain3 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 371 && _stageData[x, y] < 396;
		if (pI) {
			bombCounter = _stageData [x, y] - 371 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb2Chain3 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 396 && _stageData[x, y] < 421;
		if (pI) {
			bombCounter = _stageData [x, y] - 396 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3Chain3 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 421 && _stageData[x, y] < 446;
		if (pI) {
			bombCounter = _stageData [x, y] - 421 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5Chain3 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 446 && _stageData[x, y] < 447;
		if (pI) {
			bombCounter = _stageData [x, y] - 446 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb1Chain4 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 448 && _stageData[x, y] < 473;
		if (pI) {
			bombCounter = _stageData [x, y] - 448 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb2Chain4 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 473 && _stageData[x, y] < 498;
		if (pI) {
			bombCounter = _stageData [x, y] - 473 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3Chain4 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 498 && _stageData[x, y] < 523;
		if (pI) {
			bombCounter = _stageData [x, y] - 498 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5Chain4 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 523 && _stageData[x, y] < 524;
		if (pI) {
			bombCounter = _stageData [x, y] - 523 + 1;
		}
		return pI;
	}
	
	
	public bool BackgroundBomb1Chain5 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 525 && _stageData[x, y] < 550;
		if (pI) {
			bombCounter = _stageData [x, y] - 525 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb2Chain5 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 550 && _stageData[x, y] < 575;
		if (pI) {
			bombCounter = _stageData [x, y] - 550 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb3Chain5 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 575 && _stageData[x, y] < 600;
		if (pI) {
			bombCounter = _stageData [x, y] - 575 + 1;
		}
		return pI;
	}
	
	public bool BackgroundBomb5Chain5 (int x, int y, out int bombCounter)
	{
		bombCounter = 0;
		bool pI = false;
		if (x < 0 || x >= row)
			return pI;
		if (y < 0 || y >= colum)
			return pI;
		pI = _stageData[x, y] >= 600 && _stageData[x, y] < 601;
		if (pI) {
			bombCounter = _stageData [x, y] - 600 + 1;
		}
		return pI;
	}
	
	/// <summary>
	/// Musk codes 602 to 605; GetGatherTarget and GetGatherNum treat all four as musk slot types.
	/// </summary>
	public bool BackgroundMusk1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 602;
	}
	
	public bool BackgroundMusk2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 603;
	}
	
	public bool BackgroundMusk3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 604;
	}
	
	public bool BackgroundDMusk (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 605;
	}
	
	/// <summary>
	/// Musk-in-mud codes: code = 607 + (musk - 1) * 4 + (mud - 1), covering 607 to 618; the D
	/// variant continues at 619 to 622.
	/// </summary>
	public bool BackgroundMusk1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 607;
	}
	
	public bool BackgroundMusk1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 608;
	}
	
	public bool BackgroundMusk1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 609;
	}
	
	public bool BackgroundMusk1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 610;
	}
	
	public bool BackgroundMusk2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 611;
	}
	
	public bool BackgroundMusk2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 612;
	}
	
	public bool BackgroundMusk2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 613;
	}
	
	public bool BackgroundMusk2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 614;
	}
	
	public bool BackgroundMusk3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 615;
	}
	
	public bool BackgroundMusk3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 616;
	}
	
	public bool BackgroundMusk3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 617;
	}
	
	public bool BackgroundMusk3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 618;
	}
	
	
	public bool BackgroundDMuskMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 619;
	}
	
	public bool BackgroundDMuskMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 620;
	}
	
	public bool BackgroundDMuskMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 621;
	}
	
	public bool BackgroundDMuskMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 622;
	}
	
	/// <summary>
	/// Enemy-in-mud codes 623 to 634 follow the same pattern: 623 + (enemy - 1) * 4 + (mud - 1).
	/// </summary>
	public bool BackgroundEnemy1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 623;
	}
	
	public bool BackgroundEnemy1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 624;
	}
	
	public bool BackgroundEnemy1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 625;
	}
	
	public bool BackgroundEnemy1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 626;
	}
	
	public bool BackgroundEnemy2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 627;
	}
	
	public bool BackgroundEnemy2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 628;
	}
	
	public bool BackgroundEnemy2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 629;
	}
	
	public bool BackgroundEnemy2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 630;
	}
	
	public bool BackgroundEnemy3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 631;
	}
	
	public bool BackgroundEnemy3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 632;
	}
	
	public bool BackgroundEnemy3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 633;
	}
	
	public bool BackgroundEnemy3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 634;
	}
	
	/// <summary>
	/// Cloud-chain-in-mud codes 635 to 646 and key-cloud-chain-in-mud codes 647 to 658 continue the
	/// same pattern of four codes per level.
	/// </summary>
	public bool BackgroundCloudChain1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 635;
	}
	
	public bool BackgroundCloudChain1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 636;
	}
	
	public bool BackgroundCloudChain1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 637;
	}
	
	public bool BackgroundCloudChain1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 638;
	}
	
	public bool BackgroundCloudChain2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 639;
	}
	
	public bool BackgroundCloudChain2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 640;
	}
	
	public bool BackgroundCloudChain2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 641;
	}
	
	public bool BackgroundCloudChain2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 642;
	}
	
	public bool BackgroundCloudChain3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 643;
	}
	
	public bool BackgroundCloudChain3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 644;
	}
	
	public bool BackgroundCloudChain3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 645;
	}
	
	public bool BackgroundCloudChain3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 646;
	}
	
	public bool BackgroundKeyCloudChain1Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 647;
	}
	
	public bool BackgroundKeyCloudChain1Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 648;
	}
	
	public bool BackgroundKeyCloudChain1Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 649;
	}
	
	public bool BackgroundKeyCloudChain1Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 650;
	}
	
	public bool BackgroundKeyCloudChain2Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 651;
	}
	
	public bool BackgroundKeyCloudChain2Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 652;
	}
	
	public bool BackgroundKeyCloudChain2Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 653;
	}
	
	public bool BackgroundKeyCloudChain2Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 654;
	}
	
	public bool BackgroundKeyCloudChain3Mud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 655;
	}
	
	public bool BackgroundKeyCloudChain3Mud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 656;
	}
	
	public bool BackgroundKeyCloudChain3Mud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 657;
	}
	
	public bool BackgroundKeyCloudChain3Mud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 658;
	}
	
	
	/// <summary>
	/// Accepts codes 659 to 662.
	/// </summary>
	public bool BackgroundCube6ChainAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659 || _stageData [x, y] == 659 || _stageData [x, y] == 659 || _stageData [x, y] == 659 || _stageData [x, y] == 659 || _stageData [x, y] == 660 || _stageData [x, y] == 661 || _stageData [x, y] == 662);
	}
	
	public bool BackgroundCube6Chain1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659);
	}
	
	public bool BackgroundCube6Chain2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659);
	}
	
	public bool BackgroundCube6Chain3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659);
	}
	
	public bool BackgroundCube6Chain4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659);
	}
	
	public bool BackgroundCube6Chain5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 659);
	}
	
	/// <summary>
	/// Cube6 cloud chain codes are 660 to 662.
	/// </summary>
	public bool BackgroundCube6CloudChain1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 660);
	}

	public bool BackgroundCube6CloudChain2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 661);
	}
	
	public bool BackgroundCube6CloudChain3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 662);
	}
	

	/// <summary>
	/// Plain arrow cells store the direction alone: 1 left, 2 right, 3 up, 4 down.
	/// </summary>
	public bool BackgroundFrameArrowLeft (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataArrow [x, y] == 1;
	}
	
	/// <summary>
	/// Start cells are positive, with the direction in the ten-thousands place and a coordinate
	/// below it: 10305 is a left start giving pX = 3 and pY = 5. Integer division and remainder
	/// split the value, so the packed y must stay below 100.
	/// </summary>
	public bool BackgroundFrameArrowLeftStart (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] > 0 && _stageDataArrow [x, y] / 10000 == 1) {
			pIdx = _stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// End cells store the same packing negated: -10305 is a left end giving pX = 3 and pY = 5.
	/// Both out values are 0 whenever the method returns false.
	/// </summary>
	public bool BackgroundFrameArrowLeftEnd (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] < 0 && -_stageDataArrow [x, y] / 10000 == 1) {
			pIdx = -_stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataArrow [x, y] == 2;
	}
	
	/// <summary>
	/// Right uses direction 2, so 20407 gives pX = 4 and pY = 7.
	/// </summary>
	public bool BackgroundFrameArrowRightStart (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] > 0 && _stageDataArrow [x, y] / 10000 == 2) {
			pIdx = _stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowRightEnd (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] < 0 && -_stageDataArrow [x, y] / 10000 == 2) {
			pIdx = -_stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowUp (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataArrow [x, y] == 3;
	}

	/// <summary>
	/// Up uses direction 3, so a start value of 30102 gives pX = 1 and pY = 2.
	/// </summary>
	public bool BackgroundFrameArrowUpStart (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] > 0 && _stageDataArrow [x, y] / 10000 == 3) {
			pIdx = _stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowUpEnd (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] < 0 && -_stageDataArrow [x, y] / 10000 == 3) {
			pIdx = -_stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowDown (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataArrow [x, y] == 4;
	}
	
	/// <summary>
	/// Down uses direction 4; the end variant below reads the same value negated.
	/// </summary>
	public bool BackgroundFrameArrowDownStart (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] > 0 && _stageDataArrow [x, y] / 10000 == 4) {
			pIdx = _stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	public bool BackgroundFrameArrowDownEnd (int x, int y, out int pX, out int pY)
	{
		int pIdx = 0;
		pX = pY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataArrow [x, y] < 0 && -_stageDataArrow [x, y] / 10000 == 4) {
			pIdx = -_stageDataArrow [x, y] % 10000;
			pX = pIdx / 100;
			pY = pIdx % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The bottom border kind is the tens digit: a cell value of 23 has bottom kind 2 and right
	/// kind 3.
	/// </summary>
	public bool BackgroundFrameBorderBottom1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] / 10 == 1);
	}
	
	
	public bool BackgroundFrameBorderBottom2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] / 10 == 2);
	}
	
	public bool BackgroundFrameBorderBottom3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] / 10 == 3);
	}
	
	public bool BackgroundFrameBorderBottom4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] / 10 == 4);
	}
    /// <summary>
    /// Kind 5 in the tens digit is the Fix variant of the bottom border.
    /// </summary>
    public bool BackgroundFrameBorderBottomFix(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
		return (_stageDataBorder [x, y] / 10 == 5);
    }
	/// <summary>
	/// Bottom setters replace the tens digit and keep the right border:
	/// SetBackgroundFrameBorderBottom1 on 23 stores 13, and Bottom0 stores 3.
	/// </summary>
	public void SetBackgroundFrameBorderBottom0 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] % 10;
	}
	
	
	public void SetBackgroundFrameBorderBottom1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = 10 + _stageDataBorder [x, y] % 10;
	}
	
	public void SetBackgroundFrameBorderBottom2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = 20 + _stageDataBorder [x, y] % 10;
	}
	
	public void SetBackgroundFrameBorderBottom3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = 30 + _stageDataBorder [x, y] % 10;
	}
	
	public void SetBackgroundFrameBorderBottom4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = 40 + _stageDataBorder [x, y] % 10;
	}
    public void SetBackgroundFrameBorderBottomFix(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
		_stageDataBorder [x, y] = 50 + _stageDataBorder [x, y] % 10;
    }
	/// <summary>
	/// The right border kind is the ones digit, so 23 matches BackgroundFrameBorderRight3.
	/// </summary>
	public bool BackgroundFrameBorderRight1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] % 10 == 1);
	}
	
	public bool BackgroundFrameBorderRight2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] % 10 == 2);
	}
	
	public bool BackgroundFrameBorderRight3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] % 10 == 3);
	}
	
	public bool BackgroundFrameBorderRight4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataBorder [x, y] % 10 == 4);
	}
    public bool BackgroundFrameBorderRightFix(int x, int y)
    {
        if (x < 0 || x >= row)
            return false;
        if (y < 0 || y >= colum)
            return false;
		return (_stageDataBorder [x, y] % 10 == 5);
    }
    /// <summary>
    /// Right setters replace the ones digit and keep the bottom border:
    /// SetBackgroundFrameBorderRight4 on 23 stores 24, and Right0 stores 20.
    /// </summary>
    public void SetBackgroundFrameBorderRight0 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10;
	}
	
	public void SetBackgroundFrameBorderRight1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10 + 1;
	}
	
	public void SetBackgroundFrameBorderRight2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10 + 2;
	}
	
	public void SetBackgroundFrameBorderRight3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10 + 3;
	}
	
	public void SetBackgroundFrameBorderRight4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10 + 4;
	}
    public void SetBackgroundFrameBorderRightFix(int x, int y)
    {
        if (x < 0 || x >= row)
            return;
        if (y < 0 || y >= colum)
            return;
		_stageDataBorder [x, y] = _stageDataBorder [x, y] / 10 * 10 + 5;
    }
	
	
	/// <summary>
	/// Only colour-layer value 16 counts.
	/// </summary>
	public bool BackgroundFrameColor (int x, int y)
	{
        if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataColor [x, y] == 16;
	}
	
	/// <summary>
	/// 10000 is checked first because the packing would read it as row 100; it means the next cell
	/// is x - 1 in the same column. Any other positive value packs the next cell as x * 100 + y, so
	/// 407 gives (4, 7). Zero or a negative value returns false with both outputs 0.
	/// </summary>
	public bool BackgroundFrameVolumIn (int x, int y, out int nextX, out int nextY)
	{
		nextX = nextY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		if (_stageDataVolution [x, y] == 10000) {
			nextX = x - 1;
			nextY = y;
			return true;
		}
		if (_stageDataVolution [x, y] > 0) {
			nextX = _stageDataVolution [x, y] / 100;
			nextY = _stageDataVolution [x, y] % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Mirror of VolumIn: 10000 gives x + 1 in the same column, and a negative value packs the
	/// previous cell, so -407 gives (4, 7).
	/// </summary>
	public bool BackgroundFrameVolumOut (int x, int y, out int prevX, out int prevY)
	{
		prevX = prevY = 0;
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
        if (_stageDataVolution[x, y] == 10000)
        {
			prevX = x + 1;
			prevY = y;
			return true;
		}
		if (_stageDataVolution [x, y] < 0) {
			prevX = -_stageDataVolution [x, y] / 100;
			prevY = -_stageDataVolution [x, y] % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Mud-layer tests read _stageDataMud, not the main grid, though they use the same codes 18 to
	/// 21.
	/// </summary>
	public bool BackgroundFrameMudAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataMud [x, y] == 18 || _stageDataMud [x, y] == 19 || _stageDataMud [x, y] == 20 || _stageDataMud [x, y] == 21);
	}
	
	public bool BackgroundFrameMud1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataMud [x, y] == 18;
	}
	
	public bool BackgroundFrameMud2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataMud [x, y] == 19;
	}
	
	public bool BackgroundFrameMud3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataMud [x, y] == 20;
	}
	
	public bool BackgroundFrameMud4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataMud [x, y] == 21;
	}
	
	/// <summary>
	/// Chain-layer tests use codes 3 to 7 in _stageDataChain, matching the main-grid chain codes.
	/// </summary>
	public bool BackgroundFrameChainAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataChain [x, y] == 3 || _stageDataChain [x, y] == 4 || _stageDataChain [x, y] == 5 || _stageDataChain [x, y] == 6 || _stageDataChain [x, y] == 7);
	}
	
	public bool BackgroundFrameChain1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataChain [x, y] == 3;
	}
	
	public bool BackgroundFrameChain2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataChain [x, y] == 4;
	}
	
	public bool BackgroundFrameChain3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataChain [x, y] == 5;
	}
	
	public bool BackgroundFrameChain4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataChain [x, y] == 6;
	}
	
	public bool BackgroundFrameChain5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataChain [x, y] == 7;
	}
	
	/// <summary>
	/// Pao-layer codes are 18 to 21; SetBackgroundFramePao0 clears a cell to 0.
	/// </summary>
	public bool BackgroundFramePaoAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataPao [x, y] == 18 || _stageDataPao [x, y] == 19 || _stageDataPao [x, y] == 20 || _stageDataPao [x, y] == 21);
	}
	
	public void SetBackgroundFramePao0 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataPao [x, y] = 0;
	}
	
	public bool BackgroundFramePao1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataPao [x, y] == 18;
	}
	
	public void SetBackgroundFramePao1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataPao [x, y] = 18;
	}
	
	public bool BackgroundFramePao2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataPao [x, y] == 19;
	}
	
	public void SetBackgroundFramePao2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataPao [x, y] = 19;
	}
	
	public bool BackgroundFramePao3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataPao [x, y] == 20;
	}
	
	public void SetBackgroundFramePao3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataPao [x, y] = 20;
	}
	
	public bool BackgroundFramePao4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataPao [x, y] == 21;
	}
	
	public void SetBackgroundFramePao4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataPao [x, y] = 21;
	}
	
	/// <summary>
	/// Sand layer uses 664 and 665, the two codes GetCurrentSandNum counts; SetBackgroundFrameSand0
	/// clears a cell to 0.
	/// </summary>
	public bool BackgroundFrameSandAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageDataSand [x, y] == 664 || _stageDataSand [x, y] == 665);
	}
	
	public bool BackgroundFrameSand1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataSand [x, y] == 664;
	}
	
	public void SetBackgroundFrameSand0 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataSand [x, y] = 0;
	}
	
	public void SetBackgroundFrameSand1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataSand [x, y] = 664;
	}
	
	public bool BackgroundFrameSand2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageDataSand [x, y] == 665;
	}
	
	public void SetBackgroundFrameSand2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return;
		if (y < 0 || y >= colum)
			return;
		_stageDataSand [x, y] = 665;
	}

	/// <summary>
	/// Accepts the 36 foam codes 666 to 701, the Fix and Fix2 codes 702 to 713, and the Normal
	/// codes 780 to 785.
	/// </summary>
	public bool BackgroundFoamBlocksAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 666 || _stageData [x, y] == 667 || _stageData [x, y] == 668 || _stageData [x, y] == 669 || _stageData [x, y] == 670 || _stageData [x, y] == 671 || _stageData [x, y] == 672 || _stageData [x, y] == 673 || _stageData [x, y] == 674 || _stageData [x, y] == 675 || _stageData [x, y] == 676 || _stageData [x, y] == 677 || _stageData [x, y] == 678 || _stageData [x, y] == 679 || _stageData [x, y] == 680 || _stageData [x, y] == 681 || _stageData [x, y] == 682 || _stageData [x, y] == 683 || _stageData [x, y] == 684 || _stageData [x, y] == 685 || _stageData [x, y] == 686 || _stageData [x, y] == 687 || _stageData [x, y] == 688 || _stageData [x, y] == 689
			|| _stageData [x, y] == 690 || _stageData [x, y] == 691 || _stageData [x, y] == 692 || _stageData [x, y] == 693 || _stageData [x, y] == 694 || _stageData [x, y] == 695 || _stageData [x, y] == 696 || _stageData [x, y] == 697 || _stageData [x, y] == 698 || _stageData [x, y] == 699 || _stageData [x, y] == 700 || _stageData [x, y] == 701 || _stageData [x, y] == 780 || _stageData [x, y] == 781 || _stageData [x, y] == 782 || _stageData [x, y] == 783 || _stageData [x, y] == 784 || _stageData [x, y] == 785 
			|| _stageData [x, y] == 702 || _stageData [x, y] == 703 || _stageData [x, y] == 704 || _stageData [x, y] == 705 || _stageData [x, y] == 706 || _stageData [x, y] == 707 || _stageData [x, y] == 708 || _stageData [x, y] == 709 || _stageData [x, y] == 710 || _stageData [x, y] == 711 || _stageData [x, y] == 712 || _stageData [x, y] == 713);
	}

	/// <summary>
	/// Normal foam codes are 780 to 785.
	/// </summary>
	public bool BackgroundFoamBlockNormal_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 780);
	}

	public bool BackgroundFoamBlockNormal_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 781);
	}

	public bool BackgroundFoamBlockNormal_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 782);
	}

	public bool BackgroundFoamBlockNormal_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 783);
	}

	public bool BackgroundFoamBlockNormal_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 784);
	}

	public bool BackgroundFoamBlockNormal_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 785);
	}

	/// <summary>
	/// Foam block codes form a 6 by 6 grid: code = 666 + (N - 1) * 6 + (M - 1), so Block2_1 is 672
	/// and Block6_6 is 701.
	/// </summary>
	public bool BackgroundFoamBlock1_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 666);
	}
	
	public bool BackgroundFoamBlock1_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 667);
	}
	
	public bool BackgroundFoamBlock1_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 668);
	}
	
	public bool BackgroundFoamBlock1_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 669);
	}
	
	public bool BackgroundFoamBlock1_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 670);
	}
	
	public bool BackgroundFoamBlock1_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 671);
	}
	
	public bool BackgroundFoamBlock2_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 672);
	}
	
	public bool BackgroundFoamBlock2_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 673);
	}
	
	public bool BackgroundFoamBlock2_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 674);
	}
	
	public bool BackgroundFoamBlock2_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 675);
	}
	
	public bool BackgroundFoamBlock2_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 676);
	}
	
	public bool BackgroundFoamBlock2_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 677);
	}
	
	public bool BackgroundFoamBlock3_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 678);
	}
	
	public bool BackgroundFoamBlock3_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 679);
	}
	
	public bool BackgroundFoamBlock3_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 680);
	}
	
	public bool BackgroundFoamBlock3_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 681);
	}
	
	public bool BackgroundFoamBlock3_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 682);
	}
	
	
	public bool BackgroundFoamBlock3_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 683);
	}
	
	public bool BackgroundFoamBlock4_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 684);
	}
	
	public bool BackgroundFoamBlock4_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 685);
	}
	
	public bool BackgroundFoamBlock4_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 686);
	}
	
	public bool BackgroundFoamBlock4_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 687);
	}
	
	public bool BackgroundFoamBlock4_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 688);
	}
	
	public bool BackgroundFoamBlock4_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 689);
	}
	
	public bool BackgroundFoamBlock5_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 690);
	}
	
	public bool BackgroundFoamBlock5_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 691);
	}
	
	public bool BackgroundFoamBlock5_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 692);
	}
	
	public bool BackgroundFoamBlock5_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 693);
	}
	
	public bool BackgroundFoamBlock5_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 694);
	}
	
	public bool BackgroundFoamBlock5_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 695);
	}
	
	public bool BackgroundFoamBlock6_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 696);
	}
	
	public bool BackgroundFoamBlock6_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 697);
	}
	
	public bool BackgroundFoamBlock6_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 698);
	}
	
	public bool BackgroundFoamBlock6_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 699);
	}
	
	public bool BackgroundFoamBlock6_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 700);
	}
	
	public bool BackgroundFoamBlock6_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 701);
	}

	/// <summary>
	/// Fix codes are 702 to 707 and Fix2 codes 708 to 713; IsGatherFoamFix tests 702 as a slot
	/// type.
	/// </summary>
	public bool BackgroundFoamBlock_Fix_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 702);
	}

	public bool BackgroundFoamBlock_Fix_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 703);
	}
	public bool BackgroundFoamBlock_Fix_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 704);
	}

	public bool BackgroundFoamBlock_Fix_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 705);
	}

	public bool BackgroundFoamBlock_Fix_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 706);
	}

	public bool BackgroundFoamBlock_Fix_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 707);
	}


	public bool BackgroundFoamBlock_Fix2_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 708);
	}
	
	public bool BackgroundFoamBlock_Fix2_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 709);
	}
	public bool BackgroundFoamBlock_Fix2_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 710);
	}
	
	public bool BackgroundFoamBlock_Fix2_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 711);
	}
	
	public bool BackgroundFoamBlock_Fix2_5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 712);
	}
	
	public bool BackgroundFoamBlock_Fix2_6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 713);
	}
	
	/// <summary>
	/// Washer is 714 and soap 715.
	/// </summary>
	public bool BackgroundWasher (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 714);
	}
	
	public bool BackgroundSoap (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 715);
	}
	
	/// <summary>
	/// Candy boxes are 717 to 720.
	/// </summary>
	public bool BackgroundCandyBox1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 717);
	}
	
	public bool BackgroundCandyBox2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 718);
	}
	
	public bool BackgroundCandyBox3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 719);
	}
	
	public bool BackgroundCandyBox4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 720);
	}
	
	/// <summary>
	/// Candy pot codes: code = 721 + (N - 1) * 4 + (M - 1), from 721 for Pot_1_1 to 744 for
	/// Pot_6_4.
	/// </summary>
	public bool BackgroundCandyPot_1_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 721);
	}
	
	public bool BackgroundCandyPot_1_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 722);
	}
	
	public bool BackgroundCandyPot_1_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 723);
	}
	
	public bool BackgroundCandyPot_1_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 724);
	}
	
	public bool BackgroundCandyPot_2_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 725);
	}
	
	public bool BackgroundCandyPot_2_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 726);
	}
	
	public bool BackgroundCandyPot_2_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 727);
	}
	
	public bool BackgroundCandyPot_2_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 728);
	}
	
	public bool BackgroundCandyPot_3_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 729);
	}
	
	public bool BackgroundCandyPot_3_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 730);
	}
	
	public bool BackgroundCandyPot_3_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 731);
	}
	
	public bool BackgroundCandyPot_3_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 732);
	}
	
	public bool BackgroundCandyPot_4_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 733);
	}
	
	public bool BackgroundCandyPot_4_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 734);
	}
	
	public bool BackgroundCandyPot_4_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 735);
	}
	
	public bool BackgroundCandyPot_4_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 736);
	}
	
	public bool BackgroundCandyPot_5_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 737);
	}
	
	public bool BackgroundCandyPot_5_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 738);
	}
	
	public bool BackgroundCandyPot_5_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 739);
	}
	
	public bool BackgroundCandyPot_5_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 740);
	}
	
	public bool BackgroundCandyPot_6_1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 741);
	}
	
	public bool BackgroundCandyPot_6_2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 742);
	}
	
	public bool BackgroundCandyPot_6_3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 743);
	}
	
	public bool BackgroundCandyPot_6_4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 744);
	}
	
	/// <summary>
	/// Any of the four candy box codes 717 to 720.
	/// </summary>
	public bool BackgroundCandyBox (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return _stageData [x, y] == 717 || _stageData [x, y] == 718 || _stageData [x, y] == 719 || _stageData [x, y] == 720;
	}
	
	/// <summary>
	/// Any of the 24 candy pot codes 721 to 744.
	/// </summary>
	public bool BackgroundCandyPot (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 721 || _stageData [x, y] == 722 || _stageData [x, y] == 723 || _stageData [x, y] == 724 || _stageData [x, y] == 725 || _stageData [x, y] == 726 || _stageData [x, y] == 727 || _stageData [x, y] == 728 || _stageData [x, y] == 729 || _stageData [x, y] == 730 || _stageData [x, y] == 731 || _stageData [x, y] == 732 || _stageData [x, y] == 733 || _stageData [x, y] == 734 || _stageData [x, y] == 735 || _stageData [x, y] == 736 || _stageData [x, y] == 737 || _stageData [x, y] == 738 || _stageData [x, y] == 739 || _stageData [x, y] == 740 || _stageData [x, y] == 741 || _stageData [x, y] == 742 || _stageData [x, y] == 743 || _stageData [x, y] == 744);
	}

	/// <summary>
	/// Ball is 745 and ball spot 746; 745 is also the ball gather slot type.
	/// </summary>
	public bool BackgroundBall (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 745);
	}
	
	public bool BackgroundBallSpot (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 746);
	}
	
	/// <summary>
	/// Piggy codes are 747 to 749; IsGatherPiggy uses 747 as the slot type.
	/// </summary>
	public bool BackgroundPiggy (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 747 || _stageData [x, y] == 748 || _stageData [x, y] == 749);
	}
	
	public bool BackgroundPiggy1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 747);
	}
	
	public bool BackgroundPiggy2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 748);
	}
	
	public bool BackgroundPiggy3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 749);
	}
	
	/// <summary>
	/// UFO codes are 750 and 751; IsGatherUFO tests 751.
	/// </summary>
	public bool BackgroundUFO (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 750 || _stageData [x, y] == 751);
	}
	
	
	public bool BackgroundUFO1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 750);
	}
	
	public bool BackgroundUFO2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 751);
	}

	/// <summary>
	/// Hat codes are 753 to 758, plus 788 for the normal hat.
	/// </summary>
	public bool BackgroundHat (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 753 || _stageData [x, y] == 754 || _stageData [x, y] == 755 || _stageData [x, y] == 756 || _stageData [x, y] == 757 || _stageData [x, y] == 758 || _stageData [x, y] == 788);
	}

	public bool BackgroundHat1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 753);
	}

	public bool BackgroundHat2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 754);
	}

	public bool BackgroundHat3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 755);
	}

	public bool BackgroundHat4 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 756);
	}

	public bool BackgroundHat5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 757);
	}

	public bool BackgroundHat6 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 758);
	}

	public bool BackgroundHatNormal (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 788);
	}

	/// <summary>
	/// Windmill is 759; BackgroundWindmill5 tests 790.
	/// </summary>
	public bool BackgroundWindmill (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 759);
	}

	public bool BackgroundWindmill5 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 790);
	}
	
	/// <summary>
	/// Eggy codes are 760 to 763, and IsGatherEggy tests 763; the eggy pot is 764.
	/// </summary>
	public bool BackgroundEggy (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 760 || _stageData [x, y] == 761 || _stageData [x, y] == 762 || _stageData [x, y] == 763);
	}
	
	
	public bool BackgroundEggy1 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 760);
	}
	
	public bool BackgroundEggy2 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 761);
	}
	
	public bool BackgroundEggy3 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 762);
	}

	public bool BackgroundEggyPot (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 764);
	}
	
	/// <summary>
	/// Bowling codes are 765 to 768: 765 is the piece BackgroundBowling tests, 766 right, 767 top
	/// and 768 top-right.
	/// </summary>
	public bool BackgroundBowlingAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 765 
			|| _stageData [x, y] == 767
			|| _stageData [x, y] == 766
			|| _stageData [x, y] == 768
			);
	}
	
	public bool BackgroundBowling (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 765);
	}
	
	public bool BackgroundBowlingTop (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 767);
	}
	
	public bool BackgroundBowlingRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 766);
	}
	
	public bool BackgroundBowlingTopRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 768);
	}
	/// <summary>
	/// Pan codes are 769 for the main piece, 770 top, 771 right and 772 top-right.
	/// </summary>
	public bool BackgroundPanAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 769
			|| _stageData [x, y] == 770
			|| _stageData [x, y] == 771
			|| _stageData [x, y] == 772
			);
	}
	
	public bool BackgroundPan (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 769);
	}
	
	public bool BackgroundPanTop (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 770);
	}
	
	public bool BackgroundPanRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 771);
	}
	
	public bool BackgroundPanTopRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 772);
	}
	
	/// <summary>
	/// Bear codes are 773 for the main piece, 774 right, 775 top and 776 top-right, with 777 to 779
	/// for the 20, 30 and 40 variants.
	/// </summary>
	public bool BackgroundBearAll (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 773
			|| _stageData [x, y] == 777
			|| _stageData [x, y] == 778
			|| _stageData [x, y] == 779
			|| _stageData [x, y] == 775
			|| _stageData [x, y] == 774
			|| _stageData [x, y] == 776
			);
	}
	
	public bool BackgroundBear (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 773);
	}
	
	public bool BackgroundBear20 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 777);
	}
	
	public bool BackgroundBear30 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 778);
	}
	
	public bool BackgroundBear40 (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 779);
	}
	
	public bool BackgroundBearTop (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 775);
	}
	
	public bool BackgroundBearRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 774);
	}
	
	public bool BackgroundBearTopRight (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 776);
	}

	/// <summary>
	/// Code 787, the same value GetGatherTarget and GetGatherNum treat as the spread ice slot type.
	/// </summary>
	public bool BackgroundSpreadIce (int x, int y)
	{
		if (x < 0 || x >= row)
			return false;
		if (y < 0 || y >= colum)
			return false;
		return (_stageData [x, y] == 787);
	}
	
}
