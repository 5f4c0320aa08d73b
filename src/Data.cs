using UnityEngine;

/// <summary>
/// State shared by the scripts of a level: the registered heroes, controller and gauges, the flags
/// the buttons and skills raise, the counters, and the speeds of the enemies and background layers.
/// </summary>
public static class Data
{
    public static PlayerController player;
    public static Player2Controller player2;
    public static Player3Controller player3;
    public static GameController gameControl;
    public static Special special;
    public static SlashSkill slashSkill;
    public static ThrowSkill throwSkill;
    public static Transfigure transFigure;
    public static Arrow arrowObj;

    public static bool isSpecialSkill;
    public static bool isUpChao;
    public static bool isSlashClick;
    public static bool isThrowClick;
    public static bool isTransfigureClick;
    public static bool isShootArrow;
    public static bool isGameOver;
    public static bool isKillBoss;
    public static bool isCheckMultiKill;

    public static int vitality;
    public static int score;
    public static int killNumber;
    public static int allKillNumber;
    public static int allKillKiemsy;
    public static int allKillThuongsy;
    public static int allKillAmsat;
    public static int allKillCungthu;
    // The bosses save these totals across sessions; they are read back here.
    public static int allKillBoss1 = PlayerPrefs.GetInt("AllKillBoss1");
    public static int allKillBoss2 = PlayerPrefs.GetInt("AllKillBoss2");
    public static int allKillBoss3 = PlayerPrefs.GetInt("AllKillBoss3");

    public static float speedEnemy1;
    public static float speedEnemy2;
    public static float speedEnemy3;
    public static float speedEnemy4;
    public static float speedEnemy5;

    public static float speedBackGroundEnd;
    public static float speedRoad;
    public static float speedPane;
    public static float speedBackGroundCoin;
    public static float speedRoad2;
    public static float speedBackGroundEnd2;
    public static float speedBackGroundEnd2_1;
    public static float speedBackGroundEnd3;
    public static float speedBackGroundEnd3_1;
    public static float speedBackGroundEnd3_2;
    public static float speedRoad3;
    public static float speedBackGroundEnd3_3;
}
