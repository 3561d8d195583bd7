using UnityEngine;
using System.Collections;

// The boss of boss stages (mode 13), shown in the top banner: its life, its moods and its attack.
public class BossManager : MonoBehaviour
{
	public const int ATTACK_TARGET_NUM = 3;
	public const float ATTACK_TIME = 1.0f;

	private static BossManager _instance;

	public UILabel bossLifeLabel;

	private UISprite _sprite;
	private bool _attacking;

	public static BossManager GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}

	// While the boss attacks, the board takes no swaps.
	public bool Attacking
	{
		get { return _attacking; }
	}

	public void InitBossdata()
	{
		_attacking = false;
		gameObject.SetActive(StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS);
		ShowBoss("BossNormal");
	}

	public bool IsBossLive()
	{
		return StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS
			&& StageManager.GetInstance().GetBossLifePercent() > 0;
	}

	public void ShowBossHitted()
	{
		ShowBoss("BossHitted");
	}

	// Below 60% of its life the boss gets angry and strikes back: it turns cubes into other kinds.
	public void ShowBossAngry()
	{
		ShowBoss("BossAngry");
		StartCoroutine("BossAttackCo");
	}

	public void ShowBossYun()
	{
		ShowBoss("BossYun");
	}

	public void ShowBossDie()
	{
		ShowBoss("BossDie");
	}

	private void ShowBoss(string spriteName)
	{
		_sprite.spriteName = spriteName;
		bossLifeLabel.text = StageManager.GetInstance().GetBossLifeString();
	}

	private IEnumerator BossAttackCo()
	{
		_attacking = true;
		yield return new WaitForSeconds(ATTACK_TIME);
		GameEngine.GetInstance().InvokeBossAttack(ATTACK_TARGET_NUM, StageManager.GetInstance().CubeTypeCount);
		_attacking = false;
	}
}
