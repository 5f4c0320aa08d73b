/*
 * Enemy projectile that aims at the selected player once, on its first Update, and then flies
 * straight along its local right. It is destroyed once x leaves -9..9. Touching a shield, slash,
 * player throw or special-kill collider deflects it through HitThrow and schedules its removal one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowEnController : MonoBehaviour
{
    public bool isCheckRotation;
    public float speedThrowEn;
    public GameObject effectThrow;
    public CircleCollider2D boxThrowEn; 
    Vector3 dir;
    float angle;
    Quaternion rotation;
    // Use this for initialization
    void Start ()
    {
        effectThrow.SetActive(false);
        speedThrowEn = 18f;
        isCheckRotation = false;
        boxThrowEn.enabled = true;

    }

    // Update is called once per frame
    void Update ()
    {
        // The aim is taken only once, so the projectile does not home in on the player afterwards.
        if (!isCheckRotation)
        {
            RotationThrow();
            isCheckRotation = true;
        }

        // Translate works in local space, so the rotation set by RotationThrow gives the direction
        // of travel.
        transform.Translate(Vector3.right * speedThrowEn * Time.deltaTime);
        // Whichever comes first, this check or DelayDestroy, removes a deflected projectile.
        if (transform.position.x <= -9 || transform.position.x >= 9)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Removes the projectile one second after a hit, leaving time for the hit effect to show.
    /// </summary>
    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
    public void RotationThrow()
    {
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
        // Example: dir (-3, 3) gives Atan2 = 135°, which points local right up and to the left,
        // toward the player.
        angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(0f, 0f, angle);
        transform.rotation = rotation;
    }
    public void HitThrow ()
    {
        // The collider is disabled first, so a deflected projectile cannot trigger again.
        boxThrowEn.enabled = false;
        SoundManager.GetInstance().StartMusic(SoundS.HitWeaponThrow);
        effectThrow.SetActive(true);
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
        // Adding 220° turns it away from the player. Example: a player straight left at 180° gives
        // 400°, or 40°.
        rotation.eulerAngles = new Vector3(0f, 0f, angle + 220f);
        transform.rotation = rotation;
        speedThrowEn = 100f;
    }
    /// <summary>
    /// All four tags are handled the same way. Any other tag is ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "shieldEf":
                HitThrow();
                StartCoroutine(DelayDestroy());
                break;
            case "throwchao":
                HitThrow();
                StartCoroutine(DelayDestroy());
                break;
            case "slashesBox":
                HitThrow();
                StartCoroutine(DelayDestroy());
                break;
            case "specialKillAllbullet":
                HitThrow();
                StartCoroutine(DelayDestroy());
                break;
        }
    }
}
