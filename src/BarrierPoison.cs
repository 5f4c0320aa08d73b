/*
 * Drives an obstacle that slides left and is destroyed past x = -12 or once Data.isKillBoss is
 * set. Its rigidbody turns kinematic on touching a road tag. A hit plays the smoke, disables the
 * box collider and switches off every child in childObj.
 */
using UnityEngine;

public class BarrierPoison : MonoBehaviour
{
    public Rigidbody2D rigBarrier;
    public GameObject effSmoke;
    public GameObject[] childObj;
    public BoxCollider2D box;
    float speedBarrier = 7.5f;
    void Start()
    {
        // Hit switches these children off, so Start turns them all back on first.
        foreach(GameObject go in childObj)
        {
            go.SetActive(true);
        }
        box.enabled = true;
    
        rigBarrier.isKinematic = false;
    }
    private void FixedUpdate()
    {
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
            case "specialKillAllbullet":
                Hit();
                break;
            case "specialbullet1":
                Hit();
                break;
            // Only these three tags count as hits here. Plain throw and slash contacts pass
            // through, unlike in BarrierController.
            case "throwchao":
                Hit();
                break;
        }
    }
    void Hit()
    {
        SoundManager.GetInstance().StartMusic(SoundS.explosion);
        effSmoke.SetActive(true);
        box.enabled = false;
        foreach (GameObject go in childObj)
        {
            go.SetActive(false);
        }
    }
}
