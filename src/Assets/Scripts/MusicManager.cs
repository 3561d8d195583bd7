/*
 * Maps numeric sound ids to inspector-assigned AudioClips and hands them to the static SoundTool,
 * which keeps one music AudioSource and four effect sources. PlayBGM and PlaySE first check
 * SettingManager's on/off switches, then replace the requested volume with the fixed default of
 * 60. PlaySE's source argument picks which effect channel, SoundTool.PlaySoundSE to PlaySoundSE4,
 * plays the clip. Each channel holds one clip at a time, so a new effect cuts off the previous one
 * on the same channel. The static SetSoundVolume and SetBGMVolume let a slider adjust the live
 * sources afterwards.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	/// <summary>
	/// Music ids accepted by PlayBGM; any other id plays nothing and leaves the current music
	/// running.
	/// </summary>
	public const int BGM_CLIP_ELECTRIC_ROMEO = 1;
	public const int BGM_CLIP_BG = 2;
	public const int BGM_CLIP_MAINMENU = 3;
	
	public AudioClip bgmClipElectricRomeo;
	public AudioClip bgmClipbg;
	public AudioClip bgmClipmainmenu;
	
	
	/// <summary>
	/// Effect ids are only switch keys in PlaySE. An id plays only on the channels whose switch
	/// lists it, so SE_CLIP_SAND sounds on channel 3 alone and is silent when sent to 1, 2 or 4.
	/// </summary>
	public const int SE_CLIP_DESTROYING = 1;
	public const int SE_CLIP_FALL_GROUND = 2;
	public const int SE_CLIP_DESTROY = 3;
	public const int SE_CLIP_BOSS_SKILL = 4;
	public const int SE_CLIP_CUBE_GATHER = 5;
	public const int SE_CLIP_CUBE_GATHER_FINISH = 6;
	
	public const int SE_CLIP_STAR_FILL = 7;
	
	public const int SE_CLIP_STAGE_FAILED = 8;
	public const int SE_CLIP_STAGE_SUCCEED = 9;
	
	public const int SE_CLIP_CUBE_SWAP = 10;
	
	public const int SE_CLIP_VICTORY_STAR_PARTICLE = 11;
	public const int SE_CLIP_VICTORY_SPLASH_BULLET = 12;
	public const int SE_CLIP_VICTORY_SPLASH = 13;
	
	public const int SE_CLIP_MGIC_ORIG = 14;
	public const int SE_CLIP_STAGE_COMPLETE = 15;
	public const int SE_CLIP_CHAIN_OUT = 16;
	public const int SE_CLIP_WARNING = 17;
	public const int SE_CLIP_CORNS = 18;
	
	public const int SE_CLIP_USE_CORNS = 19;
	
	public const int SE_CLIP_SAND = 20;
	
	public const int SE_CLIP_ROCK = 21;
	
	public const int SE_CLIP_COMPLETE= 30;
	
	public const int SE_CLIP_NO_MATCH = 31;
	public const int SE_CLIP_COMBO_GOOD = 32;
	public const int SE_CLIP_COMBO_GREAT = 33;
	public const int SE_CLIP_COMBO_EXCELLENT = 34;
	public const int SE_CLIP_COMBO_AMAZING = 35;
	public const int SE_CLIP_COMBO_UNBLIEVABLE = 36;
	
	public const int SE_CLIP_SPIN_START = 37;
	public const int SE_CLIP_SPIN_STOP = 38;
	
	public const int SE_CLIP_CUBE_COMBINE = 39;
	
	public const int SE_CLIP_BOSS_HIT = 40;
	
	public const int SE_CLIP_POWER_GEN = 41;
	public const int SE_CLIP_POWER_BOMB = 42;
	public const int SE_CLIP_POWER_ROW = 43;
	public const int SE_CLIP_POWER_SUPER = 44;
	public const int SE_CLIP_BOX_CRUSH = 45;
	
	public const int SE_CLIP_DIALOG = 46;
	public const int SE_CLIP_OUT_OF_MOVE = 47;
	public const int SE_CLIP_MATCH_SPECIAL = 48;
	public const int SE_CLIP_FLOWER_DOWNGRADE = 49;
	public const int SE_CLIP_SHOOT = 50;
	public const int SE_CLIP_SHOOT_AIM = 51;
	
	public const int SE_CLIP_ICE = 52;
	
	
	/// <summary>
	/// A clip left empty in the inspector reaches SoundTool as null, which then plays nothing and
	/// returns null.
	/// </summary>
	public AudioClip seClipDestroying;
	public AudioClip seClipFallGround;
	public AudioClip seClipDestroy;
	
	public AudioClip seBossSkill;
	
	public AudioClip seCubeGather;
	public AudioClip seCubeGatherFinish;
	
	public AudioClip seStarFill;
	public AudioClip seStageFailed;
	public AudioClip seStageSucceed;
	
	public AudioClip seCubeSwap;
	
	public AudioClip seVictoryStarParticle;
	public AudioClip seVictorySplashBullet;
	public AudioClip seVictorySplash;
	
	public AudioClip seNoMatch;
	public AudioClip seComboGood;
	public AudioClip seComboGreat;
	public AudioClip seComboExcellent;
	public AudioClip seComboAmazing;
	public AudioClip seComboUnblievable;
	
	public AudioClip seSpinStart;
	public AudioClip seSpinStop;
	
	public AudioClip seCubeCombine;
	
	public AudioClip seBossHit;
	
	public AudioClip seMagicOrig;
	public AudioClip seStageComplete;
	public AudioClip seChainOut;
	public AudioClip seWarning;
	public AudioClip seCorns;
	
	public AudioClip seUseCorns;
	
	public AudioClip seSand;
	
        public AudioClip seRock;
	
	public AudioClip seComplete;
        /// <summary>
        /// seButton has no id constant and is only played by PlayButtonClickSound.
        /// </summary>
        public AudioClip seButton;

        public AudioClip sePowerGen;
	public AudioClip sePowerBomb;
	public AudioClip sePowerRow;
	public AudioClip sePowerSuper;
	public AudioClip seBoxCrush;

        public AudioClip seDialog;
	public AudioClip seOutMove;
	public AudioClip seMatchSpecial;
	public AudioClip seFlowerDowngrade;
	public AudioClip seShoot;
   	public AudioClip seShootAim;
	
	public AudioClip seIce;
	
	/// <summary>
	/// Set in Start, so GetInstance returns null until this component's Start has run.
	/// </summary>
	private static MusicManager _instance = null;
	
	/// <summary>
	/// Used as the volume for music and every effect; SoundTool multiplies by soundVolume and
	/// divides by 100, so 60 becomes an AudioSource volume of 0.6 when soundVolume is 1.
	/// </summary>
	public const int MUSIC_BGM_VOLUM_DEFAULT = 60;
    

	void Start () {
        _instance = this;
		// The id 3 is BGM_CLIP_MAINMENU, and PlayBGM discards the 100.
		// SettingManager.GetInstance() must already return an object here or the call throws.
		GetInstance().PlayBGM(3,100);
    }
	
	// Update is called once per frame
	void Update () {
    }
	
	public static MusicManager GetInstance()
	{
		return _instance;
	}
	
	public void PlayBGM(int id, int volume)
	{
		// The volume argument is never used: disabled music gets 0 and enabled music gets 60. With
		// 0, SoundTool still starts the clip because its music check is volume >= 0, so the track
		// plays silently and SetBGMVolume can later raise it.
		if(!SettingManager.GetInstance().IsBGMEnable() == true)
		{
			volume = 0;
		}else{
			volume = MUSIC_BGM_VOLUM_DEFAULT;
		}
        switch (id)
		{
		case BGM_CLIP_ELECTRIC_ROMEO:
		// Passing true loops the track, and pitch 1 is normal speed. Each call replaces the clip
		// on the single music source.
		SoundTool.PlaySoundBGM(bgmClipElectricRomeo,volume,1,true);
		break;
		
		case BGM_CLIP_BG:
		SoundTool.PlaySoundBGM(bgmClipbg,volume,1,true);
		break;
		
		case BGM_CLIP_MAINMENU:
		SoundTool.PlaySoundBGM(bgmClipmainmenu,volume,1,true);
		break;
		
		default:
		break;
		}
		
	}
	
	public void StopBGM()
	{
		// Stops only the music source; the effect channels keep playing.
		SoundTool.StopSound();
	}
	
	public void StopSound()
	{
		// Stops only the channel-1 source used by PlaySoundSE; channels 2 to 4 are not touched.
		SoundTool.StopSE();
	}
	
	/*************新手引导预留函数预留函数 ***********/
	public void PlaySEPending(int id, int volume)
	{
	}
	
	public void PlayButtonClickSound()
	{
		// Returns before touching SoundTool when effects are switched off in SettingManager.
		if(SettingManager.GetInstance().IsSEEnable() == false)
		{
			return;
		}
		// Shares channel 1 with PlaySE(source 1), so a click cuts off any effect playing there.
		SoundTool.PlaySoundSE(seButton,MUSIC_BGM_VOLUM_DEFAULT,1,false);
	}
	
	public void PlaySE(int id, int volume = MUSIC_BGM_VOLUM_DEFAULT, int source = 1)
	{
		if(SettingManager.GetInstance().IsSEEnable() == false)
		{
			return;
		}
		// Whatever volume the caller passes, effects play at 60, which is 0.6 after SoundTool
		// scales it when soundVolume is 1.
		volume = MUSIC_BGM_VOLUM_DEFAULT;
		// source 1, 2, 3 and 4 go to PlaySoundSE, PlaySoundSE2, PlaySoundSE3 and PlaySoundSE4; any
		// other source value plays nothing.
		if(source == 1)
		{
			switch(id)
			{
			// Channel 1 carries only the destroy, fall, combo and stage-succeed sounds.
			case SE_CLIP_DESTROYING:
			SoundTool.PlaySoundSE(seClipDestroying, volume, 1, false);
			break;
			
			case SE_CLIP_FALL_GROUND:
			SoundTool.PlaySoundSE(seClipFallGround, volume, 1, false);
			break;
			
			case SE_CLIP_DESTROY:
			SoundTool.PlaySoundSE(seClipDestroy, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GOOD:
			SoundTool.PlaySoundSE(seComboGood, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GREAT:
			SoundTool.PlaySoundSE(seComboGreat, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_EXCELLENT:
			SoundTool.PlaySoundSE(seComboExcellent, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_AMAZING:
			SoundTool.PlaySoundSE(seComboAmazing, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_UNBLIEVABLE:
			SoundTool.PlaySoundSE(seComboUnblievable, volume, 1, false);
			break;
			
			case SE_CLIP_STAGE_SUCCEED:
			SoundTool.PlaySoundSE(seStageSucceed, volume, 1, false);
			break;

			default:
			break;
			} 
		}else if(source == 2)
		{
			// Channel 2 is a separate AudioSource, so a combo sound here can overlap one playing
			// on channel 1 or 3.
			switch(id)
			{
			case SE_CLIP_BOSS_SKILL:
			SoundTool.PlaySoundSE2(seBossSkill, volume, 1, false);
			break;
			
			case SE_CLIP_VICTORY_STAR_PARTICLE:
			SoundTool.PlaySoundSE2(seVictoryStarParticle, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_SWAP:
			SoundTool.PlaySoundSE2(seCubeSwap, volume, 1, false);
			break;
			
			case SE_CLIP_VICTORY_SPLASH_BULLET:
			SoundTool.PlaySoundSE2(seVictorySplashBullet, volume, 1, false);
			break;
			
			case SE_CLIP_STAR_FILL:
			SoundTool.PlaySoundSE2(seStarFill, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_GATHER_FINISH:
			SoundTool.PlaySoundSE2(seCubeGatherFinish, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GOOD:
			SoundTool.PlaySoundSE2(seComboGood, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GREAT:
			SoundTool.PlaySoundSE2(seComboGreat, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_EXCELLENT:
			SoundTool.PlaySoundSE2(seComboExcellent, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_AMAZING:
			SoundTool.PlaySoundSE2(seComboAmazing, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_UNBLIEVABLE:
			SoundTool.PlaySoundSE2(seComboUnblievable, volume, 1, false);
			break;
			
			case SE_CLIP_STAGE_SUCCEED:
			SoundTool.PlaySoundSE2(seStageSucceed, volume, 1, false);
			break;
			
			case SE_CLIP_STAGE_COMPLETE:
			SoundTool.PlaySoundSE2(seStageComplete, volume, 1, false);
			break;
			
			case SE_CLIP_CHAIN_OUT:
			SoundTool.PlaySoundSE2(seChainOut, volume, 1, false);
			break;
			
			case SE_CLIP_WARNING:
			SoundTool.PlaySoundSE2(seWarning, volume, 1, false);
			break;
			
			case SE_CLIP_CORNS:
			SoundTool.PlaySoundSE2(seCorns, volume, 1, false);
			break;
			
			case SE_CLIP_USE_CORNS:
			SoundTool.PlaySoundSE2(seUseCorns, volume, 1, false);
			break;
			
			case SE_CLIP_ROCK:
			SoundTool.PlaySoundSE2(seRock, volume, 1, false);
			break;
			
			case SE_CLIP_ICE:
                SoundTool.PlaySoundSE2(seIce, volume, 1, false);
			break;
			case SE_CLIP_COMPLETE:
                // Logs every time the completion sound is requested on channel 2.
                Debug.Log("PlaySE enter 2222 SE_CLIP_COMPLETE");
			SoundTool.PlaySoundSE2(seComplete, volume, 1, false);
			break;
			
			default:
			break;
			}
			 
		}else if(source == 3)
		{
			// Channel 3 has the widest list. SE_CLIP_STAGE_FAILED, SE_CLIP_CUBE_GATHER,
			// SE_CLIP_VICTORY_SPLASH, SE_CLIP_MGIC_ORIG, SE_CLIP_SAND, SE_CLIP_NO_MATCH, the spin
			// sounds, SE_CLIP_CUBE_COMBINE and SE_CLIP_BOSS_HIT play on no other channel.
			switch(id)
			{
			 
			case SE_CLIP_DESTROYING:
			SoundTool.PlaySoundSE3(seClipDestroying, volume, 1, false);
			break;
			
			case SE_CLIP_FALL_GROUND:
			SoundTool.PlaySoundSE3(seClipFallGround, volume, 1, false);
			break;
			
			case SE_CLIP_DESTROY:
			SoundTool.PlaySoundSE3(seClipDestroy, volume, 1, false);
			break;
			
			case SE_CLIP_BOSS_SKILL:
			SoundTool.PlaySoundSE3(seBossSkill, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_GATHER:
			SoundTool.PlaySoundSE3(seCubeGather, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_GATHER_FINISH:
			SoundTool.PlaySoundSE3(seCubeGatherFinish, volume, 1, false);
			break;
			
			case SE_CLIP_STAR_FILL:
			SoundTool.PlaySoundSE3(seStarFill, volume, 1, false);
			break;
			
			case SE_CLIP_STAGE_FAILED:
			SoundTool.PlaySoundSE3(seStageFailed, volume, 1, false);
			break;
			
			case SE_CLIP_STAGE_SUCCEED:
			SoundTool.PlaySoundSE3(seStageSucceed, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_SWAP:
			SoundTool.PlaySoundSE3(seCubeSwap, volume, 1, false);
			break;
			
			case SE_CLIP_VICTORY_STAR_PARTICLE:
			SoundTool.PlaySoundSE3(seVictoryStarParticle, volume, 1, false);
			break;
			
			case SE_CLIP_VICTORY_SPLASH_BULLET:
			SoundTool.PlaySoundSE3(seVictorySplashBullet, volume, 1, false);
			break;
			
			case SE_CLIP_VICTORY_SPLASH:
			SoundTool.PlaySoundSE3(seVictorySplash, volume, 1, false);
			break;
			
			case SE_CLIP_MGIC_ORIG:
			SoundTool.PlaySoundSE3(seMagicOrig, volume, 1, false);
			break;
			
			case SE_CLIP_SAND:
			SoundTool.PlaySoundSE3(seSand, volume, 1, false);
			break;
			
			case SE_CLIP_NO_MATCH:
			SoundTool.PlaySoundSE3(seNoMatch, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GOOD:
			SoundTool.PlaySoundSE3(seComboGood, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_GREAT:
			SoundTool.PlaySoundSE3(seComboGreat, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_EXCELLENT:
			SoundTool.PlaySoundSE3(seComboExcellent, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_AMAZING:
			SoundTool.PlaySoundSE3(seComboAmazing, volume, 1, false);
			break;
			
			case SE_CLIP_COMBO_UNBLIEVABLE:
			SoundTool.PlaySoundSE3(seComboUnblievable, volume, 1, false);
			break;
			
			case SE_CLIP_SPIN_START:
			SoundTool.PlaySoundSE3(seSpinStart, volume, 1, false);
			break;
			
			case SE_CLIP_SPIN_STOP:
			SoundTool.PlaySoundSE3(seSpinStop, volume, 1, false);
			break;
			
			case SE_CLIP_CUBE_COMBINE:
			SoundTool.PlaySoundSE3(seCubeCombine, volume, 1, false);
			break;
			
			case SE_CLIP_BOSS_HIT:
			SoundTool.PlaySoundSE3(seBossHit, volume, 1, false);
			break;
			
			case SE_CLIP_ICE:
                SoundTool.PlaySoundSE3(seIce, volume, 1, false);
                break;
			default:
			break;
			}
		}
		else if(source == 4)
		{
			// Channel 4 carries the power, box, dialog, out-of-move, special-match, flower,
			// shooting and ice sounds. SE_CLIP_ICE is the only one of them also listed on other
			// channels, 2 and 3.
			switch(id)
			{
			case SE_CLIP_POWER_GEN:
                        SoundTool.PlaySoundSE4(sePowerGen, volume, 1, false);
			break;
			case SE_CLIP_POWER_BOMB:
                        SoundTool.PlaySoundSE4(sePowerBomb, volume, 1, false);
			break;
			case SE_CLIP_POWER_ROW:
                        SoundTool.PlaySoundSE4(sePowerRow, volume, 1, false);
			break;
			case SE_CLIP_POWER_SUPER:
                        SoundTool.PlaySoundSE4(sePowerSuper, volume, 1, false);
			break;
			case SE_CLIP_BOX_CRUSH:
                        SoundTool.PlaySoundSE4(seBoxCrush, volume, 1, false);
			break;
			
			case SE_CLIP_DIALOG:
                        SoundTool.PlaySoundSE4(seDialog, volume, 1, false);
			break;
			case SE_CLIP_OUT_OF_MOVE:
                        SoundTool.PlaySoundSE4(seOutMove, volume, 1, false);
			break;
			case SE_CLIP_MATCH_SPECIAL:
                        SoundTool.PlaySoundSE4(seMatchSpecial, volume, 1, false);
			break;
			case SE_CLIP_FLOWER_DOWNGRADE:
                        SoundTool.PlaySoundSE4(seFlowerDowngrade, volume, 1, false);
			break;
			case SE_CLIP_SHOOT:
                        SoundTool.PlaySoundSE4(seShoot, volume, 1, false);
			break;
			case SE_CLIP_SHOOT_AIM:
                        SoundTool.PlaySoundSE4(seShootAim, volume, 1, false);
                        break;
                    case SE_CLIP_ICE:
                        SoundTool.PlaySoundSE4(seIce, volume, 1, false);
                        break;
                default:
			break;
			}
		}
	}

    /** 主场景调节音效音量的大小,(滚动条的值) */
    public static void SetSoundVolume(float volume)
    {

        Debug.Log("SetSoundVolume  volume=" + volume);
        // Any positive slider value becomes 0.6, so effects get 60 or, at 0, are muted; in effect
        // the slider works as an on/off switch.
        if (volume>0)
        {
            volume = 0.6f;
        }
        // setVolumeSE changes only the channel-1 source. The next PlaySoundSE call sets that
        // source's volume again from PlaySE's fixed 60.
        SoundTool.setVolumeSE((int)(volume * 100));
    }

    /** 主场景调节主背景音量的大小,(滚动条的值) */
    public static void SetBGMVolume(float volume)
    {

        Debug.Log("SetBGMVolume  volume=" + volume);
        // Same mapping as SetSoundVolume: any positive value becomes 60, and 0 mutes.
        if (volume > 0)
        {
            volume = 0.6f;
        }
        // setVolumeBGM does nothing until music has been played once, because the music source is
        // created on the first PlaySoundBGM call. A later PlayBGM resets the volume to 0 or 60
        // from the setting.
        SoundTool.setVolumeBGM((int)(volume * 100));
    }
}
