/*
 * Flies one bullet at a game cube in two chained iTween moves. A 0.2 s move to its own position
 * acts as a pause, and a 0.5 s move then carries it onto the cube. On arrival it destroys the cube
 * and notifies GameEngine. FishPower5BulletNum rises in Start and falls on arrival, so it counts
 * bullets in flight.
 */
using UnityEngine;

public class FishPower_5_4 : MonoBehaviour 
{
    private GameCube targetCubeScript;

    private const float TWEEN_1_TIME = 0.2f;
    private const float TWEEN_2_TIME = 0.5f;

    private UISprite _sprite;

	public void SetTargetCube(GameCube g)
	{
		targetCubeScript = g;
	}

	// Use this for initialization
	void Start () 
	{
		iTween.MoveTo (this.gameObject, 
			iTween.Hash ("position", this.transform.localPosition, "time", TWEEN_1_TIME, 
				"islocal", true, 
				"easetype", iTween.EaseType.linear, 
				"onComplete", "TweenPhase1Complete", "onCompleteTarget", this.gameObject));

        _sprite = GetComponent(typeof(UISprite)) as UISprite;

        _sprite.transform.localScale = new Vector3(80, 80, 1);

        GameEngine.GetInstance().FishPower5BulletNum ++;
	}

    private void TweenPhase1Complete()
    {

        // Requires SetTargetCube before the pause ends. The callbacks are found by name, so
        // renaming them breaks the chain. Local positions line up only when bullet and cube share
        // a parent.
        iTween.MoveTo (this.gameObject, 
            iTween.Hash ("position", targetCubeScript.transform.localPosition, "time", TWEEN_2_TIME, 
                "islocal", true, 
                "easetype", iTween.EaseType.linear, 
                "onComplete", "TweenPhase2Complete", "onCompleteTarget", this.gameObject));
    }



    private void TweenPhase2Complete()
    {
        GameEngine.GetInstance().FishPower5BulletNum --;

        // Destroy is deferred until after this frame's update, so the cube calls below still run.
        Destroy(gameObject);
        if (targetCubeScript != null)
        {
            targetCubeScript.DestroyMeBySuperPower(false);
        }
        GameEngine.GetInstance ().NotifyFishPower5CrushAt (targetCubeScript);
    }

    // Update is called once per frame
    void Update () 
	{
		
	}
}
