/*
 * Shows a hint sprite that slides in a loop along a path of grid cells given as flat coordinate
 * pairs. Show copies the pairs, puts the sprite on the first cell and starts an iTween move. Each
 * finished move calls tweenCompleteHandle, which moves on to the next pair or wraps back to the
 * start. The chain stops at its next callback once Hide clears the display flag.
 */
using UnityEngine;

public class GameHint : MonoBehaviour
{
	static GameHint _instance;
	UISprite _sprite;
	Quaternion _origRotation;
	float tweenTime = 0.88f;
	bool display = false;
	/// <summary>
	/// Cell coordinates stored two ints per cell, so cell k is points[2k], points[2k+1].
	/// </summary>
	int[] points;
	/// <summary>
	/// Cell the current tween is heading to; cell 0 is the start position, so counting begins at 1.
	/// </summary>
	int displayIndex = 1;
	
	// Use this for initialization
	void Start ()
	{
		// GetInstance returns null until this Start has run.
		_instance = this;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_origRotation = transform.localRotation;
		_sprite.alpha = 0;
		_sprite.depth = 180;
		display = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public static GameHint GetInstance()
	{
		return _instance;
	}
	
	public void Show(int[] pointsArray)
	{
		display = true;
		displayIndex = 1;
		_sprite.alpha = 1;
		points = new int[pointsArray.Length];
		for(int i=0;i<points.Length;i++)
		{
			points[i] = pointsArray[i];
		}
		
		if(pointsArray.GetLength(0)<=0)
		{
			return;
		}
		else
		{
			transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0],points[1]);
			TweenToNext();
		}
	}
	public void Hide()
	{
		display = false;
		_sprite.alpha = 0;
	}
	
	void TweenToNext()
	{
		// Hide only clears the flag, so a tween already under way still finishes, and its callback
		// stops the chain.
		if(display == false)
		{
			return;
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(points[displayIndex*2],points[displayIndex*2+1]),
                                                 "time", tweenTime,
                                                 "easetype", iTween.EaseType.linear,
                                                 "islocal",true,
											 "onComplete", "tweenCompleteHandle",
                                     "onCompleteTarget", gameObject));
		}
	}
	
	void tweenCompleteHandle()
	{
		// Check if need to hide (from callback)
		if (display == false)
		{
			return;
		}
		else
		{
		displayIndex ++;
		// With 6 values (3 cells), index 3 needs 3*2+2=8 > 6, so it resets to 1 and the sprite
		// jumps back to cell 0.
		if(displayIndex*2+2>points.Length)
		{
			displayIndex = 1;
			transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0],points[1]);
		}
		TweenToNext();
		}
	}
	
	
}
