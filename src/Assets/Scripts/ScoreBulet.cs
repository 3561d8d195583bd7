/*
 * Shows a score label that shrinks a little every frame.
 */
using UnityEngine;

public class ScoreBulet : MonoBehaviour {
	private int _score;
	public void SetScore(int v){ _score = v; }
	public int GetScore(){ return _score; }
	
	private UILabel _scoreLabel;
	
	private const float SCALE_STEP = 0.99f;
	
	private float scaleFactor;
	
	// Use this for initialization
	void Start () {
		_scoreLabel = transform.Find("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		
		scaleFactor = SCALE_STEP;
	}
	
	// Update is called once per frame
	void Update () {
		_scoreLabel.text = _score.ToString();

		transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
		// The scale on frame n is 0.99^n, about 0.37 after 100 frames. The shrink is counted per
		// frame, not per second.
		scaleFactor *= SCALE_STEP;
		
	}
}
