using UnityEngine;

// A star of the stage pass panel dropping into its place: it shrinks from three times TargetScale (the star
// sprite's scale) to TargetScale, then tells StagePassPanel, which lights the star and starts the next one.
public class StarScaleInEffect : MonoBehaviour
{
	public Vector3 TargetScale;

	private const float TWEEN_TIME = 0.3f;
	private const float START_FACTOR = 3f;

	void Start()
	{
		transform.localScale = TargetScale * START_FACTOR;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", TargetScale, "time", TWEEN_TIME, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", gameObject));
	}

	private void ScaleTweenCompleteHandle()
	{
		Destroy(gameObject);
		StagePassPanel.GetInstance().StageStarScaleFinish();
	}
}
