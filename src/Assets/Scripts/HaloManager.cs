/*
 * Holds battle bonus values for the player character and for the AI in two mirrored sets of
 * fields, behind a singleton created on first use. The reset methods zero one side. The roll
 * methods draw Random.Range(0,1000) and compare it with a rate times 1000, so rates act as
 * probabilities from 0 to 1. The superimposed attack total grows by its step on each
 * CharacterAttack or AIAttack call and stays until the matching reset. The Update methods have
 * empty bodies, so the Init methods change no value.
 */
using UnityEngine;

public class HaloManager
{
    public const int HALO_CRITICAL = 1;
    public const int HALO_VAMPIRE = 2;
    public const int HALO_DODGE = 3;
    public const int HALO_ATTACK_PLUS = 4;
    public const int HALO_ATTACK_SUPERIMPOSED = 5;

	static HaloManager _instance;
	
	//Halo variables for character
	float critRate;
	float critAmt;
	float vampireAmt;
	float dodgeAmt;
	int attackPlusAmt;
	int attackSuperimposedAmt;
	/// <summary>
	/// Running total built up by CharacterAttack; attackSuperimposedAmt is the step added on each
	/// call.
	/// </summary>
	int attackSuperimposedAmtCurrent;
	float protectionAmt;
	
	//Halo variables for ai
	float aiCritRate;
	float aiCritAmt;
	float aiVampireAmt;
	float aiDodgeAmt;
	int aiAttackPlusAmt;
	int aiAttackSuperimposedAmt;
	int aiAttackSuperimposedAmtCurrent;
	float aiProtectionAmt;
	
	HaloManager()
	{
	}
	
	public static HaloManager GetInstance()
	{
		if(_instance==null)
		{
			_instance = new HaloManager();
		}
		return _instance;
	}
	
	public void InitCharacterHalo()
	{
		Debug.Log("InitCharacterHalo dodgeAmt =" + dodgeAmt);
		UpdateCharacterHalo();
	}
	public void InitAIHalo()
	{
		UpdateAIHalo();
	}
	
	public void UpdateCharacterHalo()
	{

	}
	
	public void UpdateAIHalo()
	{
	
		
	}
	
	public void ResetCharacterHalo()
	{
	    critRate = 0f;
		critAmt = 0f;
		vampireAmt = 0f;
		dodgeAmt = 0f;
		attackPlusAmt = 0;
		attackSuperimposedAmt = 0;
		attackSuperimposedAmtCurrent = 0;
		protectionAmt = 0f;
	}
	public void ResetAIHalo()
	{
	    aiCritRate = 0f;
		aiCritAmt = 0f;
		aiVampireAmt = 0f;
		aiDodgeAmt = 0f;
		aiAttackPlusAmt = 0;
		aiAttackSuperimposedAmt = 0;
		aiAttackSuperimposedAmtCurrent = 0;
		aiProtectionAmt = 0f;		
	}
	
	public bool AIHaloDodge()
	{
		// The roll runs from 0 to 999, so a rate of 0.25 dodges on the 250 rolls below 250, and a
		// rate of 1 or more always dodges.
		if(aiDodgeAmt<=0f)
		{
			return false;
		}
		else if(Random.Range(0,1000)<aiDodgeAmt * 1000)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool CharacterHaloDodge()
	{
		if(dodgeAmt<=0f)
		{
			return false;
		}
		else if(Random.Range(0,1000)<dodgeAmt * 1000)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public float AIHaloCritical()
	{
		// A multiplier of 1 or less returns the neutral 1 without rolling; with aiCritRate 0.1 and
		// aiCritAmt 2, rolls 0 to 99 return 2 and the rest return 1.
		if(aiCritAmt<=1f)
		{
			return 1f;
		}
		else if(aiCritRate<=0f)
		{
			return 1f;
		}
		else if(Random.Range(0,1000)<aiCritRate * 1000)
		{
			return aiCritAmt;
		}
		else
		{
			return 1f;
		}
	}
	public float CharacterHaloCritical()
	{
		if(critAmt<=1f)
		{
			return 1f;
		}
		else if(critRate<=0f)
		{
			return 1f;
		}
		else if(Random.Range(0,1000)<critRate * 1000)
		{
			return critAmt;
		}
		else
		{
			return 1f;
		}
	}
	public float AIVampire()
	{
		return aiVampireAmt;
	}
	public float CharacterVampire()
	{
		return vampireAmt;
	}
	public int AIAttackPlusAmt()
	{
		return aiAttackPlusAmt;
	}
	public int CharacterAttackPlusAmt()
	{
		return attackPlusAmt;
	}
	public int AIAttackSuperimposedAmt()
	{
		// Returns the accumulated total, not the per-attack step.
		return aiAttackSuperimposedAmtCurrent;
	}
	public int CharacterAttackSuperimposedAmt()
	{
		return attackSuperimposedAmtCurrent;
	}
	/// <summary>
	/// With attackSuperimposedAmt 3, three calls raise the current bonus to 9, which stays until
	/// ResetCharacterHalo.
	/// </summary>
	public void CharacterAttack()
	{
		attackSuperimposedAmtCurrent += attackSuperimposedAmt;
	}
	public float AIProtectionAmt()
	{
		return aiProtectionAmt;
	}
	public float CharacterProtectionAmt()
	{
		return protectionAmt;
	}
    public void AIAttack()
    {
        aiAttackSuperimposedAmtCurrent += aiAttackSuperimposedAmt;
    }
	
}
