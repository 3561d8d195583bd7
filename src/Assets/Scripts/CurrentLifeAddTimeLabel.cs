/*
 * Each frame shows LifeManager's time text on its UILabel, using GetTimeSinceLastGameEx instead
 * when magicFlag is set.
 */
using UnityEngine;

public class CurrentLifeAddTimeLabel : MonoBehaviour
{
    public bool magicFlag = false;



    UILabel _label;

    void Start()
    {
        _label = GetComponent(typeof(UILabel)) as UILabel;

    }

    void Update()
    {
        if (magicFlag)
        {
            _label.text = LifeManager.GetInstance().GetTimeSinceLastGameEx();

            return;
        }

        _label.text = LifeManager.GetInstance().GetTimeSinceLastGame();
    }
}
