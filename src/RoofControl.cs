/*
 * Turns a roof collider into a one-way platform for whichever player character
 * Panelshop.selectChar picks. The collider starts as a trigger, so players pass through it. Each
 * physics step it becomes solid once that player is far enough above the roof, and a trigger again
 * once the player drops below a lower threshold or Data.isKillBoss is set. The gap between the two
 * thresholds acts as a dead band in which the collider keeps its last state. Each roof tag has its
 * own pair of thresholds.
 */
using UnityEngine;

public class RoofControl : MonoBehaviour
{
    /// <summary>
    /// The collider whose isTrigger flag is flipped, which switches it between passable and solid.
    /// </summary>
    public BoxCollider2D box2D;
    void Start()
    {
        // Starting as a trigger lets a player below the roof pass up through it before any check
        // has run.
        box2D.isTrigger = true;
    }

    void FixedUpdate()
    {
        // Objects whose tag is not one of the three cases below keep the trigger state set in
        // Start.
        switch (gameObject.tag)
        {
            case "Roof1":
                // Values other than 0, 1 or 2 fall through with no change.
                switch (Panelshop.selectChar)
                {
                    case 0:
                        // The player's world y is compared with the roof's local y. Example:
                        // player at 5.2, roof at 5.0 gives 0.2 > 0.1, so the roof becomes solid.
                        if (Data.player.transform.position.y - transform.localPosition.y > 0.1f)
                        {
                            box2D.isTrigger = false;
                        }
                        // Between -0.2 and 0.1 neither test fires and the state is kept. This test
                        // runs after the solid test, so Data.isKillBoss wins within the same step
                        // and the roof stays passable.
                        if (Data.player.transform.position.y - transform.localPosition.y < -0.2f || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 1:
                        if (Data.player2.transform.position.y - transform.localPosition.y > 0.1f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player2.transform.position.y - transform.localPosition.y < -0.2f || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 2:
                        if (Data.player3.transform.position.y - transform.localPosition.y > 0.1f)
                        {
                            box2D.isTrigger = false;
                        }

                        if (Data.player3.transform.position.y - transform.localPosition.y < -0.2f || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                }
                break;
            // Roof3 uses a band of 1.3 to 1.6 above its local y. Example: roof at 0, player at 1.7
            // makes it solid; player at 1.2 makes it a trigger.
            case "Roof3":
                switch (Panelshop.selectChar)
                {
                    case 0:
                        if (Data.player.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 1:
                        if (Data.player2.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player2.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 2:
                        if (Data.player3.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player3.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                }

                break;
            // Roof4 uses the same thresholds as Roof3.
            case "Roof4":
                switch (Panelshop.selectChar)
                {
                    case 0:
                        if (Data.player.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 1:
                        if (Data.player2.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player2.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                    case 2:
                        if (Data.player3.transform.position.y - transform.localPosition.y > 1.6f)
                        {
                            box2D.isTrigger = false;
                        }
                        if (Data.player3.transform.position.y - transform.localPosition.y < 1.3 || Data.isKillBoss == true)
                        {
                            box2D.isTrigger = true;
                        }
                        break;
                }
                break;
        }
    }
}
