/*
 * Keeps damage and kill bookkeeping for an enemy. EnemyAttack lowers the shared vitality and heart
 * bar. KillNumber raises both kill counters and sets a static flag for other code to read. Objects
 * tagged throw or throwchao that enter the trigger are destroyed.
 */
using UnityEngine;

public class Attack : MonoBehaviour
{
    GameObject currentArrow;
    public static bool isCheckMultiKill;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void EnemyAttack()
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
                HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
                Data.gameControl.ShowHitPanel();
            }
        }
        else
        {
            // Without Data.isUpChao a hit costs 0.1 of the bar, twice the 0.05 above, so a full
            // bar reads 0.9 after one hit.
            HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
            Data.gameControl.ShowHitPanel();
        }
    }
    public void KillNumber()
    {
        Data.killNumber++;
        Data.allKillNumber++;
        isCheckMultiKill = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
            if (other.gameObject.tag == "throw" || other.gameObject.tag == "throwchao") {
            Destroy(other.gameObject);
            }

    }
}
