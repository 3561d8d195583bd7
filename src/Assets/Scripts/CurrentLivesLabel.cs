/*
 * Each frame shows LifeManager's current lives on its UILabel, or "x" and MaxLives when magicFlag
 * is set.
 */
using UnityEngine;

public class CurrentLivesLabel : MonoBehaviour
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
            _label.text = "x" + LifeManager.GetInstance().MaxLives.ToString();
            return;
        }

        _label.text = LifeManager.GetInstance().CurrentLives.ToString();
    }
}
