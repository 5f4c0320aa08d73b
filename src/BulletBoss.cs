/*
 * Boss projectile that aims once at the currently selected player character and then flies
 * straight along its local right axis. It is removed once its x position leaves the -9 to 9 range.
 * A trigger with the "shieldEf" tag deflects it: the collider is switched off, the bullet is
 * turned 220 degrees away from the player, sped up to 100 and removed after one second. Most other
 * tagged triggers spawn a fire effect and remove it, while touching the player only spawns the
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBoss : MonoBehaviour {
    /// <summary>
    /// Limits aiming to the first Update, so the heading is fixed when the bullet starts moving and
    /// does not follow the player afterwards.
    /// </summary>
    public bool isCheckRotation;
    public float speedBullet;
    public GameObject effFire;
    public CircleCollider2D boxBulletBoss;
    Vector3 dir;
    float angle;
    Quaternion rotation;
    void Start () {
        // Overrides any inspector value on start; HitThrow later raises the speed to 100.
        speedBullet = 20;
        isCheckRotation = false;
        boxBulletBoss.enabled = true;
	}
	
	void Update () {
       
		if(!isCheckRotation)
        {
            RotationThrow();
            isCheckRotation = true;
        }
         
       
       
        // Translate works in local space, so the rotation set by RotationThrow or HitThrow decides
        // the direction of travel.
        transform.Translate(Vector3.right * speedBullet * Time.deltaTime);
        if (transform.position.x <= -9 || transform.position.x >= 9 )
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Gives a deflected bullet one second of flight before it is removed.
    /// </summary>
    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    public void RotationThrow ()
    {
        // For any selectChar other than 0 to 2, dir keeps its last value, which is the zero vector
        // at first, so Atan2 returns 0 and the bullet faces right.
        switch (Panelshop.selectChar)
        {
            case 0:
                dir = Data.player.transform.position - transform.position;
                break;
            case 1:
                dir = Data.player2.transform.position - transform.position;
                break;
            case 2:
                dir  = Data.player3.transform.position - transform.position;
                break;
        }        
        // Angle from the +x axis in degrees: a player straight above gives dir (0, 5), so the
        // angle is 90 and the bullet points up.
        angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(0f, 0f, angle);
        transform.rotation = rotation;


    }

    public void HitThrow ()
    {
        // With the collider off, this bullet raises no further trigger events, so the pending
        // DelayDestroy is what removes it.
        boxBulletBoss.enabled = false;
        switch (Panelshop.selectChar)
        {
            case 0:
                dir = Data.player.transform.position - transform.position;
                break;
            case 1:
                dir = Data.player2.transform.position - transform.position;
                break;
            case 2:
                dir = Data.player3.transform.position - transform.position;
                break;
        }
        angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        rotation = new Quaternion();
        // The extra 220 degrees turns the bullet away from the player: an aim of 90 becomes 310.
        rotation.eulerAngles = new Vector3(0f, 0f, angle + 220f);
        transform.rotation = rotation;
        speedBullet = 100;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "shieldEf":
                HitThrow();
                StartCoroutine(DelayDestroy());
                break;
            case "throwchao":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case "specialKillAllbullet":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case "slashesBox":
                // This tag only destroys the bullet while Data.isUpChao is true.
                if(Data.isUpChao)
                {
                    Instantiate(effFire, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }               
                break;
            case "slashesBox2":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case "Road":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case "Road2":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case "Road3":
                Instantiate(effFire, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            // The bullet is not destroyed here and keeps flying after the effect spawns.
            case "Player":
                Instantiate(effFire, transform.position, Quaternion.identity);
                break;
        }
        
    }
}
