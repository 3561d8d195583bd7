using UnityEngine;

// The target part of the stage description popup, beside its StageTargetGatherObj: the boss in boss stages,
// else the gather targets.
public class StageTargetObj : MonoBehaviour
{
	private static StageTargetObj _instance;

	// StageTargetGatherStatus reads the targets in its Start, so each stage gets a new copy.
	public GameObject gatherStatusPrefab;

	private GameObject _gatherStatus;

	public static StageTargetObj GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void UpdateTarget()
	{
		StageTargetGatherObj targetObj = GetComponent(typeof(StageTargetGatherObj)) as StageTargetGatherObj;
		if (StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_BOSS)
		{
			targetObj.ShowBoss();
			return;
		}
		targetObj.ShowGather();
		if (_gatherStatus != null)
		{
			Destroy(_gatherStatus);
		}
		_gatherStatus = Instantiate(gatherStatusPrefab) as GameObject;
		_gatherStatus.transform.parent = targetObj.gatherObj.transform;
		_gatherStatus.transform.localScale = new Vector3(1f, 1f, 1f);
		_gatherStatus.transform.localPosition = new Vector3(0f, 0f, 0f);
	}
}
