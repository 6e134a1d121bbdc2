/*
 * Central audio helper that maps integer ids to inspector-assigned clips and plays them through
 * SoundTool, with effect playback gated on SettingManager. Background music goes through PlayBGM
 * with ids 1 to 3. Effects go through PlaySE, where the source argument picks one of four
 * SoundTool channels and each channel accepts its own subset of ids. Other scripts reach the
 * helper through the static GetInstance, which returns a value only once Start has run, and Start
 * immediately begins the main menu music. The two static volume setters write straight to
 * SoundTool and don't need the instance.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    /// <summary>
    /// These are the BGM ids PlayBGM accepts; any other value plays nothing.
    /// </summary>
    public const int BGM_CLIP_ELECTRIC_ROMEO = 1;
    public const int BGM_CLIP_BG = 2;
    public const int BGM_CLIP_MAINMENU = 3;

    /// <summary>
    /// Assigned in the inspector, one clip per BGM id above.
    /// </summary>
    public AudioClip bgmClipElectricRomeo;
    public AudioClip bgmClipbg;
    public AudioClip bgmClipmainmenu;

    /// <summary>
    /// Effect ids for PlaySE. Values 22 to 29 are unused. An id plays only if the chosen source
    /// channel lists it: for example, SE_CLIP_STAGE_FAILED (8) sounds only on source 3, and
    /// SE_CLIP_SHOOT (50) only on source 4.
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
    public const int SE_CLIP_COMPLETE = 30;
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
    /// Aliases that reuse existing ids. SE_JELLY_BREAK plays the same clip as SE_CLIP_DESTROY (3).
    /// SOUND_BULLET plays the same clip as SE_CLIP_CORNS (18), which only source 2 handles.
    /// </summary>
    public const int SE_JELLY_BREAK = SE_CLIP_DESTROY, SE_BOWLING_BALL_DROP = SE_CLIP_FALL_GROUND, SOUND_BULLET = SE_CLIP_CORNS;

    /// <summary>
    /// Effect clips set in the inspector. seButton has no id and is played only by
    /// PlayButtonClickSound.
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
    /// Set in Start, so the last MusicManager to start wins, and any call made before a Start has
    /// run gets null.
    /// </summary>
    private static MusicManager _instance;

    /// <summary>
    /// The BGM volume PlayBGM uses whenever music is enabled in the settings.
    /// </summary>
    public const int MUSIC_BGM_VOLUM_DEFAULT = 80;

	// Use this for initialization
	void Start () {
        // Assigned before PlayBGM so the GetInstance call on the next line resolves to this
        // object.
        _instance = this;
        GetInstance().PlayBGM(BGM_CLIP_MAINMENU, 100);
    }

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Returns the shared instance without creating one. Callers that run before Start, such as
    /// another object's Awake, receive null.
    /// </summary>
    public static MusicManager GetInstance() {
        return _instance;
    }

    /// <summary>
    /// The volume argument is replaced by a value taken from the settings: 80 when BGM is enabled
    /// and 0 otherwise. So the Start call asking for 100 plays at 80. With music disabled, the clip
    /// is still started, only at volume 0.
    /// </summary>
    public void PlayBGM(int id, int volume) {
        if (SettingManager.GetInstance().IsBGMEnable()) {
            volume = MUSIC_BGM_VOLUM_DEFAULT;
        }
        else {
            volume = 0;
        }


        // Ids outside 1 to 3 match no case, so nothing is started even though the settings lookup
        // has already run.
        switch (id) {
            case 1:
                SoundTool.PlaySoundBGM(bgmClipElectricRomeo, volume, 1, true);
                break;
            case 2:
                SoundTool.PlaySoundBGM(bgmClipbg, volume, 1, true);
                break;
            case 3:
                SoundTool.PlaySoundBGM(bgmClipmainmenu, volume, 1, true);
                break;
        }
    }

    /// <summary>
    /// Calls SoundTool.StopSound, while StopSound below is the one that calls SoundTool.StopSE.
    /// </summary>
    public void StopBGM() {
        SoundTool.StopSound();
    }

    public void StopSound() {
        SoundTool.StopSE();
    }

    public void PlaySEPending(int id, int volume) { 
    }

    /// <summary>
    /// Returns without playing when effects are disabled. Otherwise it plays seButton on the first
    /// channel at 100 * 0.36 = 36, the same level SetSoundVolume applies to any positive value.
    /// </summary>
    public void PlayButtonClickSound() {
        if (!SettingManager.GetInstance().IsSEEnable()) {
            return;
        }

        SoundTool.PlaySoundSE(seButton, 100*0.36f, 1, false);
    }

    /// <summary>
    /// Source defaults to 1. The method returns before any lookup when effects are disabled in
    /// SettingManager. Unknown sources, and ids not listed under the chosen source, are ignored
    /// without any message.
    /// </summary>
    public void PlaySE(int id, int volume=100, int source=1) {
        if (!SettingManager.GetInstance().IsSEEnable()) {
            return;
        }
        volume = SE_CLIP_COMBO_UNBLIEVABLE;

        // Source 1 uses PlaySoundSE and covers only the destruction, fall, stage success and combo
        // callout clips (ids 1, 2, 3, 9 and 32 to 36).
        if (source == 1) {
            switch (id) {
            case 1:
                SoundTool.PlaySoundSE(seClipDestroying, volume, 1, false);
                break;
            case 2:
                SoundTool.PlaySoundSE(seClipFallGround, volume, 1, false);
                break;
            case 3:
                SoundTool.PlaySoundSE(seClipDestroy, volume, 1, false);
                break;
            case 32:
                SoundTool.PlaySoundSE(seComboGood, volume, 1, false);
                break;
            case 33:
                SoundTool.PlaySoundSE(seComboGreat, volume, 1, false);
                break;
            case 34:
                SoundTool.PlaySoundSE(seComboExcellent, volume, 1, false);
                break;
            case 35:
                SoundTool.PlaySoundSE(seComboAmazing, volume, 1, false);
                break;
            case 36:
                SoundTool.PlaySoundSE(seComboUnblievable, volume, 1, false);
                break;
            case 9:
                SoundTool.PlaySoundSE(seStageSucceed, volume, 1, false);
                break;
            }
        } else if (source == 2) {
            // Source 2 uses PlaySoundSE2 and covers the stage complete, chain, warning, coin, rock
            // and ice clips. It also plays several effects that source 1 plays, so the same id can
            // sound on different channels depending on the caller.
            switch (id) {
                case 15:
                    SoundTool.PlaySoundSE2(seStageComplete, volume, 1, false);
                    break;
                case 16:
                    SoundTool.PlaySoundSE2(seChainOut, volume, 1, false);
                    break;
                case 17:
                    SoundTool.PlaySoundSE2(seWarning, volume, 1, false);
                    break;
                case 18:
                    SoundTool.PlaySoundSE2(seCorns, volume, 1, false);
                    break;
                case 19:
                    SoundTool.PlaySoundSE2(seUseCorns, volume, 1, false);
                    break;
                case 21:
                    SoundTool.PlaySoundSE2(seRock, volume, 1, false);
                    break;
                case 52:
                    SoundTool.PlaySoundSE2(seIce, volume, 1, false);
                    break;


                case 30:
                    Debug.Log("PlaySE enter 2222 SE_CLIP_COMPLETE");
                    SoundTool.PlaySoundSE2(seComplete, volume, 1, false);
                    break;
                case 4:
                    SoundTool.PlaySoundSE2(seBossSkill, volume, 1, false);
                    break;

                case 11:
                    SoundTool.PlaySoundSE2(seVictoryStarParticle, volume, 1, false);
                    break;

                case 10:
                    SoundTool.PlaySoundSE2(seCubeSwap, volume, 1, false);
                    break;

                case 12:
                    SoundTool.PlaySoundSE2(seVictorySplashBullet, volume, 1, false);
                    break;

                case 7:
                    SoundTool.PlaySoundSE2(seStarFill, volume, 1, false);
                    break;

                case 6:
                    SoundTool.PlaySoundSE2(seCubeGatherFinish, volume, 1, false);
                    break;

                case 32:
                    SoundTool.PlaySoundSE2(seComboGood, volume, 1, false);
                    break;
                
                case 33:
                    SoundTool.PlaySoundSE2(seComboGreat, volume, 1, false);
                    break;

                case 34:
                    SoundTool.PlaySoundSE2(seComboExcellent, volume, 1, false);
                    break;

                case 35:
                    SoundTool.PlaySoundSE2(seComboAmazing, volume, 1, false);
                    break;

                case 36:
                    SoundTool.PlaySoundSE2(seComboUnblievable, volume, 1, false);
                    break;

                case 9:
                    SoundTool.PlaySoundSE2(seStageSucceed, volume, 1, false);
                    break;
            }
        } else if (source == 3) {
            // Source 3 uses PlaySoundSE3 and has the widest list. It holds the only mappings for
            // ids 5, 8, 13, 14, 20 and 31, and for the spin, combine and boss hit clips (37 to
            // 40).
            switch (id) {
                case 1:
                    SoundTool.PlaySoundSE3(seClipDestroying, volume, 1, false);
                    break;
                case 2:
                    SoundTool.PlaySoundSE3(seClipFallGround, volume, 1, false);
                    break;
                case 3:
                    SoundTool.PlaySoundSE3(seClipDestroy, volume, 1, false);
                    break;
                case 4:
                    SoundTool.PlaySoundSE3(seBossSkill, volume, 1, false);
                    break;
                case 5:
                    SoundTool.PlaySoundSE3(seCubeGather, volume, 1, false);
                    break;
                case 6:
                    SoundTool.PlaySoundSE3(seCubeGatherFinish, volume, 1, false);
                    break;
                case 7:
                    SoundTool.PlaySoundSE3(seStarFill, volume, 1, false);
                    break;
                case 8:
                    SoundTool.PlaySoundSE3(seStageFailed, volume, 1, false);
                    break;
                case 9:
                    SoundTool.PlaySoundSE3(seStageSucceed, volume, 1, false);
                    break;
                case 10:
                    SoundTool.PlaySoundSE3(seCubeSwap, volume, 1, false);
                    break;
                case 11:
                    SoundTool.PlaySoundSE3(seVictoryStarParticle, volume, 1, false);
                    break;
                case 12:
                    SoundTool.PlaySoundSE3(seVictorySplashBullet, volume, 1, false);
                    break;
                case 13:
                    SoundTool.PlaySoundSE3(seVictorySplash, volume, 1, false);
                    break;
                case 14:
                    SoundTool.PlaySoundSE3(seMagicOrig, volume, 1, false);
                    break;
                case 20:
                    SoundTool.PlaySoundSE3(seSand, volume, 1, false);
                    break;
                case 31:
                    SoundTool.PlaySoundSE3(seNoMatch, volume, 1, false);
                    break;
                case 32:
                    SoundTool.PlaySoundSE3(seComboGood, volume, 1, false);
                    break;
                case 33:
                    SoundTool.PlaySoundSE3(seComboGreat, volume, 1, false);
                    break;
                case 34:
                    SoundTool.PlaySoundSE3(seComboExcellent, volume, 1, false);
                    break;
                case 35:
                    SoundTool.PlaySoundSE3(seComboAmazing, volume, 1, false);
                    break;
                case 36:
                    SoundTool.PlaySoundSE3(seComboUnblievable, volume, 1, false);
                    break;
                case 37:
                    SoundTool.PlaySoundSE3(seSpinStart, volume, 1, false);
                    break;
                case 38:
                    SoundTool.PlaySoundSE3(seSpinStop, volume, 1, false);
                    break;
                case 39:
                    SoundTool.PlaySoundSE3(seCubeCombine, volume, 1, false);
                    break;
                case 40:
                    SoundTool.PlaySoundSE3(seBossHit, volume, 1, false);
                    break;
                case 52:
                    SoundTool.PlaySoundSE3(seIce, volume, 1, false);
                    break;
            }
        } else if (source == 4) {
            // Source 4 uses PlaySoundSE4 and is the only channel for the power-up, box, dialog,
            // out-of-move, special match, flower and shoot clips (41 to 51). Ice (52) is shared
            // with sources 2 and 3.
            switch (id) {
                case 41:
                    SoundTool.PlaySoundSE4(sePowerGen, volume, 1, false);
                    break;
                case 42:
                    SoundTool.PlaySoundSE4(sePowerBomb, volume, 1, false);
                    break;
                case 43:
                    SoundTool.PlaySoundSE4(sePowerRow, volume, 1, false);
                    break;
                case 44:
                    SoundTool.PlaySoundSE4(sePowerSuper, volume, 1, false);
                    break;
                case 45:
                    SoundTool.PlaySoundSE4(seBoxCrush, volume, 1, false);
                    break;
                case 52:
                    SoundTool.PlaySoundSE4(seIce, volume, 1, false);
                    break;
                case 46:
                    SoundTool.PlaySoundSE4(seDialog, volume, 1, false);
                    break;
                case 47:
                    SoundTool.PlaySoundSE4(seOutMove, volume, 1, false);
                    break;
                case 48:
                    SoundTool.PlaySoundSE4(seMatchSpecial, volume, 1, false);
                    break;
                case 49:
                    SoundTool.PlaySoundSE4(seFlowerDowngrade, volume, 1, false);
                    break;
                case 50:
                    SoundTool.PlaySoundSE4(seShoot, volume, 1, false);
                    break;
                case 51:
                    SoundTool.PlaySoundSE4(seShootAim, volume, 1, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Any positive value is flattened to 0.36 before scaling, so 0.1 and 1.0 both send 36. A value
    /// of 0 sends 0, and a negative value is scaled by 100 and truncated as it is, so -0.5 sends
    /// -50.
    /// </summary>
    public static void SetSoundVolume(float volume ) {
        Debug.Log("SetSoundVolume  volume=" + volume);
        if (volume > 0) {
            volume = 0.36f;
        }

        SoundTool.setVolumeSE((int)(volume * 100));
    }

    /// <summary>
    /// Music follows the same rule: any positive value becomes 0.4 and sends 40, while 0 sends 0.
    /// </summary>
    public static void SetBGMVolume(float volume) {
        Debug.Log("SetBGMVolume  volume=" + volume);
        if (volume > 0) {
            volume = 0.4f;
        }

        SoundTool.setVolumeBGM((int)(volume * 100));
    }
}
