/*
 * Drives an obstacle that slides left and is destroyed once it passes x = -12 or Data.isKillBoss
 * is set. Its rigidbody starts non-kinematic and turns kinematic on touching any of the three road
 * tags. A hit from a throw, special bullet or slash plays the smoke child, hides the sprite and
 * disables the collider.
 */
using UnityEngine;

public class BarrierController : MonoBehaviour
{
    
    public Rigidbody2D rigBarrier;
    public GameObject effSmock;
    public PolygonCollider2D boxBarrier;
    float speedBarrier = 7.5f;
    void Start()
    {
        boxBarrier.enabled = true;
       effSmock.SetActive(false);
        rigBarrier.isKinematic = false;
    }
    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this moves 7.5 units per
        // second of physics time.
        transform.Translate(Vector3.left * speedBarrier * Time.deltaTime);
        if (transform.position.x <= -12f || Data.isKillBoss)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Road":
                rigBarrier.isKinematic = true;
                break;
            case "Road2":
                rigBarrier.isKinematic = true;
                break;
            case "Road3":
                rigBarrier.isKinematic = true;
                break;
            case "throwchao":
                Hit();
                break;
            case "throw":
                Hit();
                Destroy(other.gameObject);
                break;
            case "specialKillAllbullet":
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
    void Hit()
    {
        effSmock.SetActive(true);
        // Alpha 0 hides the sprite while the smoke stays visible. The object is not destroyed
        // here, so it keeps scrolling until the x limit removes it.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        SoundManager.GetInstance().StartMusic(SoundS.explosion);
        boxBarrier.enabled = false;
    }
}
