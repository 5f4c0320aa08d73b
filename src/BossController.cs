/*
 * Runs a boss whose health is a slider that drops by one on each qualifying trigger hit. A
 * self-restarting coroutine picks a behaviour every 2 seconds. The boss drifts, swoops toward the
 * selected player until a linecast finds something and then strikes, or turns back and shoots. A
 * strike hurts in two stages: a delayed second linecast sets isCheckCollision, and the next
 * physics step applies the damage. At 0 health a timed sequence slows time, shakes the camera,
 * sets Data.isKillBoss, records the kill by object name and swaps the boss for blackHoldIn at the
 * origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class BossController : MonoBehaviour
{
    Vector3 target;
    float timer;
    float timerAtack;
    public static bool isStatusBoss = false;
    int sec;
    public Slider heathBar;
    public GameObject blackHoldIn;
    GameObject crrBlackHold;
    GameObject crrBullet;
    int ranAtack;
    public SkeletonAnimation animBoss;
    public GameObject signStart;
    public GameObject sigEnd;
    public GameObject rayStart;
    public GameObject rayEnd;
    /// <summary>
    /// Set by the delayed linecast. FixedUpdate then applies one hit and clears it.
    /// </summary>
    public bool isCheckCollision;
    /// <summary>
    /// Result of the linecast between rayStart and rayEnd, refreshed on each step of the swoop.
    /// </summary>
    public bool isCheckCollision2;
    /// <summary>
    /// Layers tested by both linecasts.
    /// </summary>
    public LayerMask lyMask;
    public GameObject bloodEffect;
    public GameObject effDie;
    public GameObject bulletBoss;
    public BoxCollider2D boxBoss;
    /// <summary>
    /// Seconds left for the pull toward (20, 20) while the slider reads 5. It only counts down, so
    /// the 15 seconds are shared across every such stretch.
    /// </summary>
    float timeBoss;
    void Start()
    {
        timeBoss = 15f;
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
           else switch (Panelshop.selectChar)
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
    void Hit()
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
        // This static flag is also the one Boss2Controller sets when it dies.
        isStatusBoss = true;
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
        // Damage found by DelayRayCastCheck lands here, and the flag is cleared straight away so
        // one strike hurts once.
        if (isCheckCollision)
        {
            EnemyAttack();
            isCheckCollision = false;
        }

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
                    // The looping flydown is set only when it isn't already playing.
                    if (animBoss.state.GetCurrent(1)?.Animation.Name != "flydown")
                        animBoss.state.SetAnimation(1, "flydown", true);
                    // Unlike shooting, the swoop stays selected across steps until the linecast
                    // hits or Moving picks again.
                    RayCasting();
                    // On a hit the strike animation plays and the damage check is scheduled 0.2
                    // seconds later. The chase below still runs for this step.
                    if (isCheckCollision2)
                    {
                        animBoss.skeleton.SetToSetupPose();
                        animBoss.state.SetAnimation(1, "attack2", false);
                        StartCoroutine(DelayRayCastCheck());
                        ranAtack = 0;
                    }
                    // Eases toward a point 1.5 units above the selected character by 3% of the gap
                    // per step. There is no chase while Data.isSpecialSkill is set.
                    if (!Data.isSpecialSkill)
                    {
                        switch (Panelshop.selectChar)
                        {
                            case 0:
                                transform.position = Vector3.Lerp(transform.position, new Vector3(Data.player.transform.position.x, Data.player.transform.position.y + 1.5f, Data.player.transform.position.z), 0.03f);
                                break;
                            case 1:
                                transform.position = Vector3.Lerp(transform.position, new Vector3(Data.player2.transform.position.x, Data.player2.transform.position.y + 1.5f, Data.player2.transform.position.z), 0.03f);
                                break;

                            case 2:
                                transform.position = Vector3.Lerp(transform.position, new Vector3(Data.player3.transform.position.x, Data.player3.transform.position.y + 1.5f, Data.player3.transform.position.z), 0.03f);
                                break;
                        }
                    }
                    break;
                case 2:
                    // Unless Data.isSpecialSkill is set, the attack on the same track replaces
                    // flyback at once. The 0.2% ease toward (6, 3) runs only for this one step.
                    animBoss.state.SetAnimation(1, "flyback", true);
                    transform.position = Vector3.Lerp(transform.position, new Vector3(6f, 3f, transform.position.z), 0.002f);
                    if (!Data.isSpecialSkill)
                    {
                        animBoss.skeleton.SetToSetupPose();
                        animBoss.state.SetAnimation(1, "attack", false);
                        StartCoroutine(DelayBullet());
                    }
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
        // This runs only while the slider reads exactly 5 and time remains. Each step closes 1.2%
        // of the gap to (20, 20, 0).
        if(heathBar.value == 5 && timeBoss>0)
        {
            timeBoss -= Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, new Vector3(20, 20, 0), 0.012f);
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
    void RayCasting()
    {
        // True when a collider on the lyMask layers crosses the segment between the two ray
        // points.
        isCheckCollision2 = Physics2D.Linecast(rayStart.transform.position, rayEnd.transform.position, lyMask);
    }
    
    IEnumerator DelayBullet()
    {
        yield return new WaitForSeconds(0.6f);
        // Fires 0.6 seconds after the attack animation starts, 0.5 units left of the boss at its
        // own height.
        crrBullet = Instantiate(bulletBoss, new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
    }
    IEnumerator Moving()
    {
        // Every 2 seconds this picks 0, 1 or 2 and starts a fresh copy of itself, so a single
        // chain keeps running.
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
    IEnumerator DelayRayCastCheck()
    {
        // The strike lands only if something on the mask still crosses the sign segment 0.2
        // seconds in.
        yield return new WaitForSeconds(0.2f);
        isCheckCollision = Physics2D.Linecast(signStart.transform.position, sigEnd.transform.position, lyMask);
    }

}
