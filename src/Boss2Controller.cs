/*
 * Runs a boss whose health is a slider that drops by one on each qualifying trigger hit. A
 * self-restarting coroutine picks a behaviour every 2 seconds. FixedUpdate then drifts the boss,
 * summons a fox, or fires a bullet followed by a reset animation, while soft bounds ease it back
 * into its area. At 0 health a timed sequence slows time, shakes the camera and sets
 * Data.isKillBoss. It then records the kill by object name in PlayerPrefs and swaps the boss for
 * blackHoldIn at the origin. Start publishes the instance in boss2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class Boss2Controller : MonoBehaviour
{
    /// <summary>
    /// Drift velocity in units per second, used by Translate in behaviour 0 and re-rolled every sec
    /// seconds.
    /// </summary>
    Vector3 target;
    float timer;
    float timerAtack;
    public static bool isStatusBoss = false;
    int sec;
    public Slider heathBar;
    public GameObject blackHoldIn;
    GameObject crrBlackHold;
    GameObject crrBullet;
    GameObject crrFox;
    /// <summary>
    /// Behaviour code: 0 drift, 1 summon, 2 shoot, 3 reset animation. Moving only picks 0 to 2, and
    /// 3 comes from DelayBullet.
    /// </summary>
    int ranAtack;
    public SkeletonAnimation animBoss;
    public GameObject bloodEffect;
    public GameObject effDie;
    public GameObject bulletBoss;
    public GameObject fox;
    public BoxCollider2D boxBoss;
    /// <summary>
    /// Seconds left for the pull toward (20, 20) while the slider reads 5. It only counts down, so
    /// the 5 seconds are shared across every such stretch.
    /// </summary>
    float timeBoss;
    public static  Boss2Controller boss2;
    void Start()
    {
        boss2 = this;
        timeBoss = 5f;
        Data.gameControl.panelKillBoss.SetActive(false);
        effDie.SetActive(false);
        animBoss.state.SetAnimation(0, "idle", true);
        target = ResetTarget();
        sec = ResetSec();
        StartCoroutine(Moving());
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    /// <summary>
    /// Every call lowers vitality by one. The bar drops 0.05 while Data.isUpChao is set, otherwise
    /// 0.1, and only when the selected character's shield is off; for example, 1.0 becomes 0.95 or
    /// 0.9. With Data.isSpecialSkill also set, or a selection outside 0 to 2, the bar stays put.
    /// </summary>
    void EnemyAttack()
    {
        Data.vitality--;
        if (Data.isUpChao)
        {
            if (Data.isSpecialSkill)
            {
                HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
            }
            else
            {
                switch (Panelshop.selectChar)
                {
                    case 0:
                        if (Data.player.isCheckShield == false)
                        {
                            HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
                            Data.gameControl.ShowHitPanel();
                        }
                        else
                        {
                            HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;

                        }
                        break;
                    case 1:
                        if (Data.player2.isCheckShield == false)
                        {
                            HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
                            Data.gameControl.ShowHitPanel();
                        }
                        else
                        {
                            HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
                        }
                        break;
                    case 2:
                        if (Data.player3.isCheckShield == false)
                        {
                            HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
                            Data.gameControl.ShowHitPanel();
                        }
                        else
                        {
                            HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
                        }
                        break;
                }
               
            }
        }
        else
        {
            switch (Panelshop.selectChar)
            {
                case 0:
                    if (Data.player.isCheckShield == false)
                    {
                        HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
                        Data.gameControl.ShowHitPanel();
                    }
                    else
                    {
                        HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
                    }
                    break;
                case 1:
                    if (Data.player2.isCheckShield == false)
                    {
                        HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
                        Data.gameControl.ShowHitPanel();
                    }
                    else
                    {
                        HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
                    }
                    break;
                case 2:
                    if (Data.player3.isCheckShield == false)
                    {
                        HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
                        Data.gameControl.ShowHitPanel();
                    }
                    else
                    {
                        HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// The slider clamps to its range, and the death sequence starts when a hit leaves it at
    /// exactly 0. A boss already at 0 takes no more hits, so the sequence starts once.
    /// </summary>
    public void Hit()
    {
        if (heathBar.value == 0) return;
        SoundManager.GetInstance().StartMusic(SoundS.bosssml3);
        heathBar.value--;
        bloodEffect.SetActive(true);
        animBoss.skeleton.SetToSetupPose();
        animBoss.state.SetAnimation(1, "hurt", false);
        StartCoroutine(DelayOffEff());
        if(heathBar.value == 0)
        {
            SoundManager.GetInstance().StartMusic(SoundS.MonsterKill);
            StartCoroutine(DelayOffBoss());
        }
    }
    IEnumerator DelayOffEff()
    {
        yield return new WaitForSeconds(1f);
        bloodEffect.SetActive(false);
    }
    IEnumerator DelayOffBoss()
    {
        // Waits one frame before the sequence starts.
        yield return new WaitForSeconds(0.0f);
        GameController.gCtr.HineAll();
        Data.score += 5000;
        // WaitForSeconds below uses scaled time, so at a tenth speed the 0.07 second wait lasts
        // about 0.7 real seconds.
        Time.timeScale = 0.1f;
        animBoss.skeleton.SetToSetupPose();
        animBoss.state.SetAnimation(1, "die", true);
        boxBoss.enabled = false;
        // Sets the static flag on BossController, not this class's own isStatusBoss.
        BossController.isStatusBoss = true;
        yield return new WaitForSeconds(0.07f);
        SoundManager.GetInstance().StartMusic(SoundS.DieBoss);
        Time.timeScale = 1f;
        iTween.ShakeRotation(Camera.main.gameObject, iTween.Hash("time",5f,"z",5));
        yield return new WaitForSeconds(3.63f);
        SoundManager.GetInstance().StartMusic(SoundS.DieBoss);
        Data.gameControl.panelKillBoss.SetActive(true);
        // The obstacle scripts read this flag and destroy themselves once it is true.
        Data.isKillBoss = true;
        yield return new WaitForSeconds(0.2f);
        CheckNameBoss();
        // Destroy takes effect at the end of the frame, so the next line still runs and spawns
        // blackHoldIn at the origin.
        Destroy(gameObject);
        crrBlackHold = Instantiate(blackHoldIn,new Vector3(0,0,0), Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// Matches the instance name, which Instantiate builds as the prefab name plus "(Clone)", and
    /// adds one to that boss's stored total. Any other name records nothing.
    /// </summary>
    void CheckNameBoss()
    {
        switch (gameObject.name)
        {
            case "Boss1(Clone)":
                Data.allKillBoss1++;
                PlayerPrefs.SetInt("AllKillBoss1", Data.allKillBoss1);
                break;
            case "Boss2(Clone)":
                Data.allKillBoss2++;
                PlayerPrefs.SetInt("AllKillBoss2", Data.allKillBoss2);
                break;
            case "Boss3(Clone)":
                Data.allKillBoss3++;
                PlayerPrefs.SetInt("AllKillBoss3", Data.allKillBoss3);
                break;
        }
        
    }
    private void FixedUpdate()
    {
      

        // ResetSec always returns 2 because the integer Random.Range excludes its upper bound. The
        // drift velocity is therefore re-rolled about every 2 seconds.
        if (timer > sec)
        {
            target = ResetTarget();
            sec = ResetSec();
        }
        timer += Time.deltaTime;
        if (heathBar.value != 0)
        {
            switch (ranAtack)
            {
                case 0:
                    // Left of x = 4 the boss also eases toward (6, 3) by 1% of the gap per step;
                    // for example, x 2 becomes 2.04.
                    if (transform.position.x <= 4f)
                    {
                        transform.position = Vector3.Lerp(transform.position, new Vector3(6f, 3f, transform.position.z), 0.01f);
                    }
                    transform.Translate(target * Time.deltaTime);
                    break;
                case 1:
                    // Summon and shoot each last one step, since they set the behaviour back to 0
                    // at once. The fox or bullet appears later from a delayed coroutine.
                    animBoss.skeleton.SetToSetupPose();
                    animBoss.state.SetAnimation(1, "summon", false);
                    StartCoroutine(DelayCallFox());
                    ranAtack = 0;
                    break;
                case 2:
                    // With Data.isSpecialSkill set, the shot is skipped but the behaviour still
                    // returns to drift.
                    if (!Data.isSpecialSkill)
                    {
                        animBoss.skeleton.SetToSetupPose();
                        animBoss.state.SetAnimation(1, "attack", false);
                        StartCoroutine(DelayBullet());
                    }
                    ranAtack = 0;
                    break;
                case 3:
                    animBoss.skeleton.SetToSetupPose();
                    animBoss.state.SetAnimation(1, "reset", false);
                    ranAtack = 0;
                    break;
            }
        }
        else
        {
            // At 0 health the boss eases toward (6, 3) by 3% per step. It keeps the death effect
            // shown until the death sequence destroys it.
            transform.position = Vector3.Lerp(transform.position, new Vector3(6f, 3f, transform.position.z), 0.03f);
            effDie.SetActive(true);
        }
        // This runs only while the slider reads exactly 5 and time remains. Each step closes 5% of
        // the gap to (20, 20, 0).
        if(heathBar.value == 5 && timeBoss>0)
        {
            timeBoss -= Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, new Vector3(20, 20, 0), 0.05f);
        }
        // These are soft bounds: past x 6, above y 3.5 or below y 0, each step removes 1% of the
        // overshoot (y 4 becomes 3.995). Each of these lerps also sets z to 0.
        if (transform.position.x >= 6f)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(6f, transform.position.y, 0), 0.01f);
        }
        if (transform.position.y >= 3.5f)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 3.5f, 0), 0.01f);
        }
        if (transform.position.y <= 0f)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 0f, 0), 0.01f);
        }
    }

    IEnumerator DelayCallFox()
    {
        yield return new WaitForSeconds(0.5f);
        // Spawns the fox 0.5 seconds after the summon animation, at x 15 and y -2.5 on the boss's
        // z.
        crrFox = Instantiate(fox, new Vector3(15, -2.5f, transform.position.z), Quaternion.identity) as GameObject;
    }
    IEnumerator DelayBullet()
    {
        yield return new WaitForSeconds(0.6f);
        // The bullet appears 0.5 units left of and 1 unit below the boss.
        crrBullet = Instantiate(bulletBoss, new Vector3(transform.position.x - 0.5f, transform.position.y-1f, transform.position.z), Quaternion.identity) as GameObject;
        // Code 3 makes the next physics step play the reset animation once, then return to drift.
        ranAtack = 3;
    }
    /// <summary>
    /// Every 2 seconds this picks 0, 1 or 2 and starts a fresh copy of itself, so a single chain
    /// keeps running.
    /// </summary>
    IEnumerator Moving()
    {
        yield return new WaitForSeconds(2f);
        ranAtack = Random.Range(0, 3);
        StartCoroutine(Moving());
    }
    public Vector3 ResetTarget()
    {
        
        // Gives up to 0.5 units per second of sideways drift and up to 1 vertically.
        return new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-1f, 1f), 0f);
    }
    public int ResetSec()
    {
        // Clearing the timer here restarts the re-roll countdown each time a new duration is
        // taken.
        timer = 0;
        return Random.Range(2, 3);
    }
    /// <summary>
    /// Each of these tags costs one health point, but only a plain throw is destroyed on contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "throw":
                Hit();
                Destroy(other.gameObject);
                break;
            case "throwchao":
                Hit();
                break; 
            case "specialbullet1":
                Hit();
                break;
            case "slashesBox":
                Hit();
                break;
        }
    }    

}
