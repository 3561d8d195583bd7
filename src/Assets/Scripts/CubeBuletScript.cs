/*
 * Animates a scoring bullet by counting frames. It rises 2 units a frame for a random 10 to 19
 * frames, then eases toward a fixed local point while spinning. At frame 100 it adds its
 * ScoreBulet score to the player's corns, plays a sound and destroys itself.
 */
using UnityEngine;

public class CubeBuletScript : MonoBehaviour {

    int _frames;
    float _targetX;
    float _targetY;

    Vector3 _targetPos;

    const int FLY_FRAMES = 100;

    float _speedFacter;

    int WAIT_FRAMES = 30;

    int _aiIndex;       //点AI ，数值大的点先生成子弹 [0-100]

    // Use this for initialization
    void Start () {
        _frames = 0;

        _targetY = 431;
        _targetX = -275;

        WAIT_FRAMES = Random.Range(10, 20);

        _targetPos = new Vector3(_targetX, _targetY, transform.localPosition.z);
    }
	
	// Update is called once per frame
	void Update () {
        _frames++;

        if (_frames < WAIT_FRAMES)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 2.0f, transform.localPosition.z);
        }
        else if (_frames < FLY_FRAMES)
        {
            // The factor starts at 0 and grows by 0.01 a frame, so each frame covers a growing
            // share of the remaining gap: ten frames into the flight it moves 10% of it.
            _speedFacter += 0.01f;

            float _selfSpX = (_targetPos.x - transform.localPosition.x) * _speedFacter;
            float _selfSpY = (_targetPos.y - transform.localPosition.y)* _speedFacter;

            transform.localPosition = new Vector3(transform.localPosition.x + _selfSpX, transform.localPosition.y + _selfSpY, transform.localPosition.z);

            if (_frames > WAIT_FRAMES + 10)
            {
                transform.Rotate(new Vector3(0.0f, 1.0f, 0.0f), 26.0f);
            }
        }
        else
        {
            //得分
            ScoreBulet scoreBulletScript = GetComponent(typeof(ScoreBulet)) as ScoreBulet;
            UserManager.GetInstance().AddCorns(scoreBulletScript.GetScore());
            MusicManager.GetInstance().PlaySE(18, FLY_FRAMES, 2);

            Destroy(this.gameObject);
        }
	}
}
