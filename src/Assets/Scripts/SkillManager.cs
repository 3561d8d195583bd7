using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the last 7 input types, oldest first, and matches the newest of them against fixed skills.
/// </summary>
public class SkillManager : MonoBehaviour
{

    public GameObject skillEffectFirePrefab;
    public GameObject skillEffectWaterPrefab;
    public GameObject skillEffectWoodPrefab;
    public GameObject skillEffectStonePrefab;
    public GameObject skillEffectMetalPrefab;
    public GameObject skillEffectBlackPrefab;
    public GameObject skillEffectWhitePrefab;
    
    const int QUEUE_SIZE = 7;
    private Queue _queue;
    private ArrayList _skills;
    private int[] _tempArray;
    private DateTime _lastAddTime;
    const int MAGIC_TIME_NUMBER = 100;   // millisecond, temp is 0.1 second

    // Use this for initialization
    static SkillManager _instance;

    /// <summary>
    /// GetRepeatCount uses _tempArray, so it works only after Start.
    /// </summary>
    private void Start()
    {
        _instance = this;
        _tempArray = new int[QUEUE_SIZE];
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    // outer interface. return current skill instance
    public static SkillManager GetInstance()
    {
        return _instance;
    }

    // initialize skills and queue, call this function ONCE in the beginning
    public void InitSkill()
    {
        // A second call keeps the existing queue and skills. AddType and AddTypeEx need this call
        // first, because _queue is null before it.
        if (_queue != null)
        {
            return;
        }

        _queue = new Queue();
        _skills = new ArrayList();

        // Skill(id, count, types): skill 1 fits when the two newest types are both 1, and so on up
        // to 7.
        _skills.Add(new Skill(1, 2, 1, 1));
        _skills.Add(new Skill(2, 2, 2, 2));
        _skills.Add(new Skill(3, 2, 3, 3));
        _skills.Add(new Skill(4, 2, 4, 4));
        _skills.Add(new Skill(5, 2, 5, 5));
        _skills.Add(new Skill(6, 2, 6, 6));
        _skills.Add(new Skill(7, 2, 7, 7));
    }

    // add current operation to the front of queue, called this in Input handle
    public bool AddTypeEx(int type)
    {
        // An input within 100 ms of the last accepted one is dropped and returns false without
        // touching the queue. The first call passes because _lastAddTime starts at
        // DateTime.MinValue.
        DateTime now = DateTime.Now;
        if ((now.Subtract(_lastAddTime).TotalMilliseconds < MAGIC_TIME_NUMBER))
        {
            return false;
        }
        _lastAddTime = now;

        // Dropping the oldest entry keeps the queue at 7 or fewer.
        if (_queue.Count >= QUEUE_SIZE)
        {
            _queue.Dequeue();
        }

        _queue.Enqueue(type);
        DisplayQueue();
        return CheckSkillsEx();
    }

    public void AddType(int type)
    {
        if (_queue.Count >= QUEUE_SIZE)
        {
            _queue.Dequeue();
        }

        _queue.Enqueue(type);
        DisplayQueue();
        CheckSkills();
    }

    public void DisplayQueue()
    {
    }

    // check if queue content exactly equal some predefined skills
    public bool CheckSkillsEx()
    {
        foreach (Skill skill in _skills)
        {
            if (skill.IsFit(_queue))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Invokes every skill that fits, not only the first; CheckSkillsEx only reports whether one
    /// fits.
    /// </summary>
    public void CheckSkills()
    {
        foreach (Skill skill in _skills)
        {
            if (skill.IsFit(_queue))
            {
                InvokeSkill(skill.GetSkillID());
            }
        }
    }

    // get last operation count in queue, used in actual game
    public int GetRepeatCount()
    {
        // Counts the newest entries equal to the newest one: [2,5,5,5] gives 3. An empty queue
        // gives 1.
        int count = 1;
        if (_queue.Count <= 0)
        {
            return count;
        }

        int index = 0;
        // Queue enumerates oldest to newest, so the newest entry lands at index Count - 1.
        foreach (int type in _queue)
        {
            _tempArray[index++] = type;
        }

        int topType = _tempArray[_queue.Count - 1];
        index = _queue.Count - 2;
        for (; index >= 0; index--)
        {
            if (_tempArray[index] != topType)
            {
                break;
            }
            count++;
        }
        return count;
    }

    public void InvokeSkill(int skillID)
    {
    }

    // child class
    private class Skill
    {
        private int _skillID;
        private int _typeCount;
        private int[] _skillTypes;
        private int[] _tempArray;

        /// <summary>
        /// arr must hold at least count values and count must not exceed 7, or the copy throws. The
        /// types are listed newest first.
        /// </summary>
        public Skill(int skillID, int count, params int[] arr)
        {
            _skillID = skillID;
            _typeCount = count;
            _skillTypes = new int[QUEUE_SIZE];
            _tempArray = new int[QUEUE_SIZE];
            for (int i = 0; i < count; i++)
            {
                _skillTypes[i] = arr[i];
            }
        }

        public bool IsFit(Queue queue)
        {
            if (queue.Count < _typeCount)
            {
                return false;
            }

            int skillIndex = 0;
            int index = 0;

            foreach (int type in queue)
            {
                _tempArray[index++] = type;
            }

            // Walks from the newest entry back, so _skillTypes[0] is compared with the newest
            // type.
            index = queue.Count - 1;
            for (; index >= 0; index--)
            {
                if (_tempArray[index] != _skillTypes[skillIndex])
                {
                    return false;
                }
                skillIndex++;
                if (skillIndex == _typeCount)
                {
                    return true;
                }
            }

            return false;
        }

        public int GetSkillID()
        {
            return _skillID;
        }
    }
}
