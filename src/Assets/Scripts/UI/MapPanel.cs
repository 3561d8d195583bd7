using UnityEngine;

// The stage map: one "stageN" object (StageVectorClickScript) per stage of the stage data.
public class MapPanel : MonoBehaviour
{
	public const int STAGE_NUM = 80;

	private static MapPanel _instance;

	public static MapPanel GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	// A stage is opened once the stage before it has earned a star; the map shows its lock and stars.
	public void UpdateStageStatus(int stage)
	{
		if (stage < 1 || stage > STAGE_NUM)
		{
			return;
		}
		if (stage > 1 && StageManager.StageLocked(stage) && StageManager.StageStars(stage - 1) > 0)
		{
			StageManager.SetStageLocked(stage, false);
			StageManager.HighestStage = stage - 1;
		}
		Transform stageObj = FindStage(transform, "stage" + stage);
		if (stageObj != null)
		{
			(stageObj.GetComponent(typeof(StageVectorClickScript)) as StageVectorClickScript).UpdateStatus();
		}
	}

	private Transform FindStage(Transform parent, string stageName)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == stageName)
			{
				return child;
			}
			Transform found = FindStage(child, stageName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
