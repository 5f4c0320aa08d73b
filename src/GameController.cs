using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the level: keeps the score bar at the score until a boss comes in, shows the hit and kill
/// panels, hides the in-game HUD when a boss dies, and ends the game when the heart bar is empty.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController gCtr;
    public static bool isCheckSound;
    public int idMap;
    public Slider scoreBar;
    public bool isCheckBoss;
    public GameObject panelKillBoss;
    public GameObject panelHit;
    public GameObject[] hudObj;

    void Awake()
    {
        // Registered before any OnEnable or Start, since EnemyManager and SoundManager read it then.
        gCtr = this;
        Data.gameControl = this;
    }

    void Update()
    {
        // The bar stops following the score once a boss is in, so BossManger sees 500 only once.
        if (!isCheckBoss)
        {
            scoreBar.value = Data.score;
        }
        if (HearBar.heartBar.vitalityBar.fillAmount == 0.0f)
        {
            Data.isGameOver = true;
        }
    }

    public void ShowHitPanel()
    {
        panelHit.SetActive(true);
        StartCoroutine(DelayHineHit());
    }

    IEnumerator DelayHineHit()
    {
        yield return new WaitForSeconds(0.3f);
        panelHit.SetActive(false);
    }

    public void HineAll()
    {
        foreach (GameObject go in hudObj)
        {
            go.SetActive(false);
        }
    }
}
