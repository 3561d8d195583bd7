/// <summary>
/// Holds one hero's configuration and turns it into combat values that depend on level. Nearly
/// every stat uses the same scheme: a base value, a per-level factor and a threshold level. From
/// the threshold upward, each further level adds one factor; below it, the base is returned
/// unchanged. Attack damage, critical hits and dodging add a UnityEngine.Random roll on top, so
/// repeated calls with the same level can differ. The class keeps no state beyond its settable
/// properties, so these must be filled before the getters give meaningful results.
/// </summary>
public class HeroVO
{
    private int heroID;
    public int HeroID
    {
        get { return heroID;}
        set { heroID = value; }
    }

    private int heroType;
    public int HeroType
    {
        get { return heroType;}
        set { heroType = value; }
    }

    private string name;
    public string Name
    {
        get { return name;}
        set { name = value; }
    }

    private string image;
    public string Image
    {
        get { return image;}
        set { image = value; }
    }

    private string detail;
    public string Detail
    {
        get { return detail;}
        set { detail = value; }
    }

    // Life
    //==============
    private int lifeBase;
    public int LifeBase
    {
        get { return lifeBase;}
        set { lifeBase = value; }
    }

    /// <summary>
    /// Applies the threshold scaling, then multiplies by 1.5 and truncates to int. Example: base
    /// 100, factor 10, threshold 1 at level 5 gives 100 + 4*10 = 140, then 210.
    /// </summary>
    public int GetLifeCount(int level)
    {
        int life;
        if (level >= lifeFactorLevel)
        {
            life = lifeBase + (level - lifeFactorLevel)*lifeFactor;
        }
        else
        {
            life = lifeBase;
        }
        life = (int)(life * 1.5f);
        return life;
    }

    public string GetSpecialSkillDesc(int level)
    {
        return "No";
    }

    public string GetHeroTip(int level)
    {
        return "No";
    }

    private int lifeFactor;
    public int LifeFactor
    {
        get { return lifeFactor;}
        set { lifeFactor = value; }
    }

    private int lifeFactorLevel;
    public int LifeFactorLevel
    {
        get { return lifeFactorLevel;}
        set { lifeFactorLevel = value; }
    }

    // Attack
    //===============
    private int attackRangeMin;
    public int AttackRangeMin
    {
        get { return attackRangeMin;}
        set { attackRangeMin = value; }
    }

    /// <summary>
    /// Lower edge of the damage range at a level, using the same linear bonus that GetAttackDamage
    /// adds to its roll.
    /// </summary>
    public int GetAttackMin(int level)
    {
        if (level >= attackFactorLevel)
        {
            return attackRangeMin + (level - attackFactorLevel)*attackFactor;
        }
        return attackRangeMin;
    }

    /// <summary>
    /// Upper edge of the damage range; with GetAttackMin it bounds every GetAttackDamage result for
    /// the same level.
    /// </summary>
    public int GetAttackMax(int level)
    {
        if (level >= attackFactorLevel)
        {
            return attackRangeMax + (level - attackFactorLevel)*attackFactor;
        }
        return attackRangeMax;
    }

    // This method will return a random value for damage field. Same level will also receive random values.
    public int GetAttackDamage(int level)
    {
        // The int overload of Random.Range excludes its upper bound, hence the +1 so that
        // attackRangeMax itself can be rolled; with min 10 and max 20 the roll is 10 to 20.
        int rand = UnityEngine.Random.Range(attackRangeMin, attackRangeMax + 1);
        int value;

        // The level bonus is added after the roll, so it shifts the whole range; threshold 1,
        // factor 2 at level 3 adds 4, giving 14 to 24.
        if (level >= attackFactorLevel)
        {
            value = rand + (level - attackFactorLevel) * attackFactor;
        }
        else
        {
            value = rand;
        }
        return value;
    }
    

    private int attackRangeMax;
    public int AttackRangeMax
    {
        get { return attackRangeMax;}
        set { attackRangeMax = value; }
    }

    private int attackFactor;
    public int AttackFactor
    {
        get { return attackFactor;}
        set { attackFactor = value; }
    }

    private int attackFactorLevel;
    public int AttackFactorLevel
    {
        get { return attackFactorLevel;}
        set { attackFactorLevel = value; }
    }

    // Critical
    //===============
    private float critRate;
    public float CritRate
    {
        get { return critRate;}
        set { critRate = value; }
    }

    /// <summary>
    /// Returns a damage multiplier, not a chance: critAmt on a hit, otherwise 1. The guards read
    /// the base critRate, so a hero with no base rate never crits, even if CritFactor would raise
    /// the rate at higher levels.
    /// </summary>
    public float GetCriticalAmt(int level)
    {
        if (critRate <= 0f)
        {
            return 1f;
        }
        if (critAmt < 1f)
        {
            return 1f;
        }

        // Rolls an integer from 0 to 999 and compares it inclusively with the level's rate scaled
        // to thousandths, so rates resolve in steps of 0.001.
        if (UnityEngine.Random.Range(0, 1000) <= GetCriticalRate(level) * 1000)
        {
            return critAmt;
        }
        return 1f;
    }

    /// <summary>
    /// Here the test is level &lt;= threshold rather than &gt;=, but the result at the threshold is
    /// the same because the added term would be zero there. Example: rate 0.1, factor 0.02,
    /// threshold 2 at level 5 gives 0.16.
    /// </summary>
    public float GetCriticalRate(int level)
    {
        float amt;

        if (level <= critFactorLevel)
        {
            amt = critRate;
        }
        else
        {
            amt = critRate + (level - critFactorLevel)*critFactor;
        }

        return amt;
    }

    private float critAmt;
    public float CritAmt
    {
        get { return critAmt;}
        set { critAmt = value; }
    }

    private float critFactor;
    public float CritFactor
    {
        get { return critFactor;}
        set { critFactor = value; }
    }

    private int critFactorLevel;
    public int CritFactorLevel
    {
        get { return critFactorLevel;}
        set { critFactorLevel = value; }
    }

    private bool critAll;
    public bool CritAll
    {
        get { return critAll;}
        set { critAll = value; }
    }

    // Vampire
    //============
    private float vampireAmt;
    public float VampireAmt
    {
        get { return vampireAmt;}
        set { vampireAmt = value; }
    }

    /// <summary>
    /// Grows the vampire amount linearly per level with no clamping, using the same threshold rule
    /// as GetCriticalRate.
    /// </summary>
    public float GetVampireAmt(int level)
    {
        float amt;
        if (level <= vampireFactorLevel)
        {
            amt = vampireAmt;
        }
        else
        {
            amt = vampireAmt + (level - vampireFactorLevel)*vampireFactor;
        }

        return amt;
    }

    private float vampireFactor;
    public float VampireFactor
    {
        get { return vampireFactor;}
        set { vampireFactor = value; }
    }

    private int vampireFactorLevel;
    public int VampireFactorLevel
    {
        get { return vampireFactorLevel;}
        set { vampireFactorLevel = value; }
    }

    private bool vampireAll;
    public bool VampireAll
    {
        get { return vampireAll;}
        set { vampireAll = value; }
    }

    // Sputtering
    //==============
    private float sputteringAmt;
    public float SputteringAmt
    {
        get { return sputteringAmt;}
        set { sputteringAmt = value; }
    }

    /// <summary>
    /// Only the base sputteringAmt is range-checked: a base of 0 or less returns 0, and a base of 1
    /// or more returns 1, both without level growth. For a base strictly between, the level bonus
    /// is added and the sum is returned as computed.
    /// </summary>
    public float GetSputteringAmt(int level)
    {
        if (SputteringAmt <= 0)
        {
            return 0f;
        }
        if (SputteringAmt >= 1)
        {
            return 1f;
        }

        if (level >= sputteringFactorLevel)
        {
            return sputteringAmt + (level - sputteringFactorLevel)*sputteringFactor;
        }

        return sputteringAmt;
    }

    private float sputteringFactor;
    public float SputteringFactor
    {
        get { return sputteringFactor;}
        set { sputteringFactor = value; }
    }

    private int sputteringFactorLevel;
    public int SputteringFactorLevel
    {
        get { return sputteringFactorLevel;}
        set { sputteringFactorLevel = value; }
    }

    private bool sputteringAll;
    public bool SputteringAll
    {
        get { return sputteringAll;}
        set { sputteringAll = value; }
    }

    // Dodge
    //============
    private float dodgeRate;
    public float DodgeRate
    {
        get { return dodgeRate;}
        set { dodgeRate = value; }
    }

    private float dodgeAmt;
    public float DodgeAmt
    {
        get { return dodgeAmt;}
        set { dodgeAmt = value; }
    }

    /// <summary>
    /// Rolls 0 to 999 and succeeds when the roll is strictly below the rate in thousandths. A rate
    /// of 0.25 succeeds on rolls 0 to 249, which is 250 of 1000; a rate of 1 or more always dodges,
    /// and 0 or less never does.
    /// </summary>
    public bool Dodge(int level)
    {
        float amt = GetDodgeAmt(level);
        if (UnityEngine.Random.Range(0, 1000) < amt*1000)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dodge chance at a level, as used by Dodge; growth starts above DodgeFactorLevel, as in
    /// GetCriticalRate.
    /// </summary>
    public float GetDodgeAmt(int level)
    {
        float amt;
        if (level <= dodgeFactorLevel)
        {
            amt = dodgeRate;
        }
        else
        {
            amt = dodgeRate + (level - dodgeFactorLevel)*dodgeFactor;
        }
        return amt;
    }

    private float dodgeFactor;
    public float DodgeFactor
    {
        get { return dodgeFactor;}
        set { dodgeFactor = value; }
    }

    private int dodgeFactorLevel;
    public int DodgeFactorLevel
    {
        get { return dodgeFactorLevel;}
        set { dodgeFactorLevel = value; }
    }

    private bool dodgeAll;
    public bool DodgeAll
    {
        get { return dodgeAll; }
        set { dodgeAll = value; }
    }

    // Extra Attack
    //=================
    private int attackSuperimposedAmt;
    public int AttackSuperimposedAmt
    {
        get { return attackSuperimposedAmt;}
        set { attackSuperimposedAmt = value; }
    }

    /// <summary>
    /// Integer linear growth, using the same threshold rule as GetAttackMin.
    /// </summary>
    public int GetAttackSuperimposedAmt(int level)
    {
        if (level >= attackSuperimposedFactorLevel)
        {
            return attackSuperimposedAmt + (level - attackSuperimposedFactorLevel)*attackSuperimposedFactor;
        }
        return attackSuperimposedAmt;
    }

    private int attackSuperimposedFactor;
    public int AttackSuperimposedFactor
    {
        get { return attackSuperimposedFactor;}
        set { attackSuperimposedFactor = value; }
    }

    private int attackSuperimposedFactorLevel;
    public int AttackSuperimposedFactorLevel
    {
        get { return attackSuperimposedFactorLevel;}
        set { attackSuperimposedFactorLevel = value; }
    }

    // Heal
    //============
    private float healAmt;
    public float HealAmt
    {
        get { return healAmt;}
        set { healAmt = value; }
    }

    /// <summary>
    /// The float sum is cast to int, which truncates toward zero; base 10.5, factor 0.8, threshold
    /// 1 at level 3 gives 12.1 and returns 12.
    /// </summary>
    public int GetHealAmt(int level)
    {
        if (level >= healFactorLevel)
        {
            return (int)(HealAmt + (level-healFactorLevel)*healFactor);
        }
        return (int)HealAmt;
    }
    

    private float healFactor;
    public float HealFactor
    {
        get { return healFactor;}
        set { healFactor = value; }
    }

    private int healFactorLevel;
    public int HealFactorLevel
    {
        get { return healFactorLevel;}
        set { healFactorLevel = value; }
    }

    private bool healAll;
    public bool HealAll
    {
        get { return healAll;}
        set { healAll = value; }
    }

    // Attack Plus Once
    //=================
    private int attackPlusAmt;
    public int AttackPlusAmt
    {
        get { return attackPlusAmt;}
        set { attackPlusAmt = value; }
    }

    public int GetAttackPlusAmt(int level)
    {
        if (level >= attackPlusFactorLevel)
        {
            return attackPlusAmt + (level - attackPlusFactorLevel)*attackPlusFactor;
        }
        return attackPlusAmt;
    }

    private int attackPlusFactor;
    public int AttackPlusFactor
    {
        get { return attackPlusFactor;}
        set { attackPlusFactor = value; }
    }

    private int attackPlusFactorLevel;
    public int AttackPlusFactorLevel
    {
        get { return attackPlusFactorLevel;}
        set { attackPlusFactorLevel = value; }
    }


    // Protection
    //=================
    private float protectionPercent;
    public float ProtectionPercent
    {
        get { return protectionPercent;}
        set { protectionPercent = value; }
    }

    private float protectionFactor;
    public float ProtectionFactor
    {
        get { return protectionFactor;}
        set { protectionFactor = value; }
    }

    private int protectionFactorLevel;
    public int ProtectionFactorLevel
    {
        get { return protectionFactorLevel;}
        set { protectionFactorLevel = value; }
    }

    /// <summary>
    /// Grows the base percent linearly per level with no upper bound, so a large factor or level
    /// can push it past any intended maximum.
    /// </summary>
    public float GetProtectionAmt(int level)
    {
        if (level >= protectionFactorLevel)
        {
            return protectionPercent + (level - protectionFactorLevel)*ProtectionFactor;
        }
        return protectionPercent;
    }

    private bool protectionAll;
    public bool ProtectionAll
    {
        get { return protectionAll;}
        set { protectionAll = value; }
    }
}
