/*
 * Plays sounds by index from the AudioSource components on the manager's object, with SoundS
 * giving each index. Start gathers the sources and applies the saved "Sound" and "Music"
 * preferences, where 0 means on and 1 means off. The sound setting mutes or unmutes every source
 * from index 5 up. The music setting plays the menu track or one of four map tracks. CheckSound
 * and CheckMusic flip the saved value, apply it and save it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each member's ordinal is an index into soundList, so the order must match the AudioSource
/// components. Inserting a member shifts every later index. Indices 0 to 4 are the music tracks
/// left alone by StopAll and StarttAll.
/// </summary>
public enum SoundS
{
    //SOUND MENU
    bg_mainmenu,
    bg_action_pain,
    bg_forest_adventure,
    bg_dramatic_battle,
    bg_unbeatable_epic,
    c_selectmusic,
    btn_Recharge,
    btn_Play,
    btn_Start,
    btn_Shop,
    btn_Pet,
    btn_Quit,
    btn_Close,
    //BOMBGATE 
    BombDame,
    //CATTANK
    CatTankShoot,
    CatTankMoveUp,
    CatTankMoveDown,
    CatTankCoin,
    CatTankDamField,
    CatTankDie,
    CatTankDameEndMap,
    //DEADLOCK
    DeadLockSpawn,
    DeadlockLazel,
    DeadLockShoot0,
    DeadLockShoot1,
    //BOMMER
    BommerSpawn,
    BommerThrow1,
    BommerThrow2,
    BommerDestroy,
    //PLAYER
    Skyrocket,
    PlayerDie,
    PlayerDameField,
    CoinMusic,
    WingMusic,
    MagnetMusic,
    SwipeWeapon,
    HitByWeapon,
    UpChao,
    DownChao,
    ThrowWeapon,
    PlayerSlice,
    PlayerSmashed,
    PlayerGetHit,
    PlyerAttack,
    Transfigure,
    SpecialSkill,
    SkillThrowUp,
    SkillSlashThrow,
    //ROBOTBOSS
    BossMoveLRAndRight,
    BossMoveUpDown,
    BossAttackPunch1,
    BossAttackMouth,
    BossAttackPunch2,
    RobotBossDestroy,
    //SHAMAN
    SamanAttack,
    SamanPooShoot,
    SamanMoveUpDown,
    SamanDie,
    //SHUMISU
    ShumisuDie,
    ShumisuAttack,
    ShumisuMove,
    //TANKBOSS
    TankBossDie,
    TankBossFly,
    TankBossFire,
    TankBossAdjustFire,
    //FROGGER
    FroggerAttack,
    FroggerMove,
    //HEART
    TakeHeart,

    //Chao
    HitWeaponMove,
    HitWeaponThrow,
    HitWeaponMove2,
    HitWeaponThrow2,


    SpawnTrap,
    TrapUp,
    TrapSleep,
    TrapMoveDown,
    SwitchTranfrom,
    BossOrligin,
    StopItem,
    TakeCoin,
    TakeSpecialThrow,
    TakeItem,

    // EFFECT
    EffectTurnHeat,
    EffectHitPlayeNormal,
    EffectBlinkHit,
    EffectCutObject,
    EffectHitChao,
    EffectHitObstack,

    //DRAGON
    BossDie,
    BossIntro,
    BossFireBall,

    ButtonClick,
    QuanTrapBoss,
    QuanTrapBossHit,
    QuanTrapBossDie,

    // Used by the bosses, barriers and enemies of the level
    bosssml1,
    bosssml3,
    MonsterKill,
    DieBoss,
    explosion,
    Hitted,
    Throw
}
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Both flags default to 0, which means on, and hold the value last written to PlayerPrefs.
    /// </summary>
    public static int isCheckMusic;
    public static int isCheckSound = 0;

    public Text txtSound;
    public Text txtMusic;
    private AudioSource[] soundList;
    // ================================ Instance ===========================

    private static SoundManager instance;
    /// <summary>
    /// The constructor stores each new object in instance, so this returns the most recently
    /// constructed SoundManager. It creates one only if none exists.
    /// </summary>
    public static SoundManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SoundManager();
        }
        return instance;
    }

    private SoundManager()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // soundList must be filled before the preference checks, because SoundOn and MusicOn index
        // into it.
        soundList = GetComponents<AudioSource>();
        CheckSoudStart();
        CheckMusicStart();
    }
    public void CheckSoudStart()
    {
        // On first run there is no key: the default 0 is saved and nothing is applied, so sources
        // keep their scene settings.
        if (PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.GetInt("Sound");
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                SoundOn();
            }
            else
            {
                SoundOff();
            }
        }
        else
        {
            PlayerPrefs.SetInt("Sound", isCheckSound);
        }
    }
    /// <summary>
    /// Same pattern as CheckSoudStart, applied to the "Music" key.
    /// </summary>
    public void CheckMusicStart()
    {
        if (PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.GetInt("Music");
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                MusicOn();
            }
            else
            {
                MusicOff();
            }
        }
        else
        {
            PlayerPrefs.SetInt("Music", isCheckMusic);
        }
    }
    public void StartMusic(SoundS sid)
    {
        int soudIndex = (int)sid;
        // Only the upper bound is checked. Example: an ordinal of 10 with 8 sources plays nothing.
        if (soudIndex < soundList.Length)
        {
            soundList[soudIndex].Play();
        }
    }
    public void StopMusic(SoundS sid)
    {
        int soudIndex = (int)sid;
        if (soudIndex < soundList.Length)
        {
            soundList[soudIndex].Stop();
        }
    }
    public void StopAll()
    {
        // Starting at 5 skips the five music tracks, so the sound toggle never silences music.
        for (int i = 5; i < soundList.Length; i++)
        {
            soundList[i].mute = true;
        }
    }
    public void StarttAll()
    {
        for (int i = 5; i < soundList.Length; i++)
        {
            soundList[i].mute = false;
        }
    }
    public void SoundOn()
    {
        StarttAll();
        // Application.loadedLevelName is the active scene's name. The label is touched only in
        // MainMenu, the scene that uses txtSound.
        if (Application.loadedLevelName == "MainMenu")
        {
            txtSound.text = "On";
            txtSound.color = Color.red;
        }
    }
    public void SoundOff()
    {
        StopAll();
        if (Application.loadedLevelName == "MainMenu")
        {
            txtSound.text = "Off";
            txtSound.color = Color.black;
        }
    }
    /// <summary>
    /// A saved 0 (on) turns sound off and saves 1. Any other value turns it on and saves 0.
    /// </summary>
    public void CheckSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOff();
            isCheckSound = 1;
            PlayerPrefs.SetInt("Sound", isCheckSound);
        }
        else
        {
            SoundOn();
            isCheckSound = 0;
            PlayerPrefs.SetInt("Sound", isCheckSound);
        }
    }

    public void MusicOn()
    {
        if (Application.loadedLevelName == "MainMenu")
        {
            StartMusic(SoundS.bg_mainmenu);
            txtMusic.text = "On";
            txtMusic.color = Color.red;
        }
        else if (Application.loadedLevelName != "LoadingScene")
        {
            // Map ids 0 to 3 each start their own track and stop the other three. Any other id
            // changes nothing.
            switch (GameController.gCtr.idMap)
            {
                case 0:
                    StartMusic(SoundS.bg_action_pain);
                    StopMusic(SoundS.bg_forest_adventure);
                    StopMusic(SoundS.bg_dramatic_battle);
                    StopMusic(SoundS.bg_unbeatable_epic);
                    return;
                case 1:
                    StopMusic(SoundS.bg_action_pain);
                    StartMusic(SoundS.bg_forest_adventure);
                    StopMusic(SoundS.bg_dramatic_battle);
                    StopMusic(SoundS.bg_unbeatable_epic);
                    return;
                case 2:
                    StopMusic(SoundS.bg_action_pain);
                    StopMusic(SoundS.bg_forest_adventure);
                    StartMusic(SoundS.bg_dramatic_battle);
                    StopMusic(SoundS.bg_unbeatable_epic);
                    return;
                case 3:
                    StopMusic(SoundS.bg_action_pain);
                    StopMusic(SoundS.bg_forest_adventure);
                    StopMusic(SoundS.bg_dramatic_battle);
                    StartMusic(SoundS.bg_unbeatable_epic);
                    return;

                default:
                    return;
            }
        }
    }

    public void MusicOff()
    {
        if (Application.loadedLevelName == "MainMenu")
        {
            StopMusic(SoundS.bg_mainmenu);
            txtMusic.text = "Off";
            txtMusic.color = Color.black;
        }
        else
        {
            // Outside MainMenu all four map tracks are stopped, LoadingScene included.
            StopMusic(SoundS.bg_action_pain);
            StopMusic(SoundS.bg_forest_adventure);
            StopMusic(SoundS.bg_dramatic_battle);
            StopMusic(SoundS.bg_unbeatable_epic);
        }
    }
    /// <summary>
    /// Flips the music setting the same way CheckSound flips sound.
    /// </summary>
    public void CheckMusic()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicOff();
            isCheckMusic = 1;
            PlayerPrefs.SetInt("Music", isCheckMusic);
        }
        else
        {
            MusicOn();
            isCheckMusic = 0;
            PlayerPrefs.SetInt("Music", isCheckMusic);
        }
    }
}
