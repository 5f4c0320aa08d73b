/*
 * Short-lived effect that drifts left at 8.5 units per second, stops when it touches the player,
 * and removes itself after half a second.
 */
using UnityEngine;

public class FireEff : MonoBehaviour {
    float speed=8.5f;
	void Start ()
    {
        Destroy(gameObject, 0.5f);
	}
	
	void Update ()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
       if (other.gameObject.tag == "Player")
        {
            speed = 0f;
        }
    }
}
