/*
 * A plain data holder for a skill: a name plus five integer fields. Each is exposed through a
 * property that stores and returns the value unchanged.
 */
using System;

public class SkillVO
{
	private String skillName;
	
	private int skillType;
	
	private int skillEffectID;
	
	private int attackNum;
	
	/// <summary>
	/// Nothing ties AttackRangeMin to AttackRangeMax or limits either one; callers keep their
	/// order.
	/// </summary>
	private int attackRangeMin;
	
	private int attackRangeMax;
	
	public SkillVO ()
	{
	}
	
	public String SkillName {
		get {
			return this.skillName;
		}
		set {
			skillName = value;
		}
	}
	
	public int SkillType {
		get {
			return this.skillType;
		}
		set {
			skillType = value;
		}
	}
	
	public int SkillEffectID {
		get {
			return this.skillEffectID;
		}
		set {
			skillEffectID = value;
		}
	}
	
	public int AttackNum {
		get {
			return this.attackNum;
		}
		set {
			attackNum = value;
		}
	}
	
	public int AttackRangeMin {
		get {
			return this.attackRangeMin;
		}
		set {
			attackRangeMin = value;
		}
	}
	
	public int AttackRangeMax {
		get {
			return this.attackRangeMax;
		}
		set {
			attackRangeMax = value;
		}
	}
}
