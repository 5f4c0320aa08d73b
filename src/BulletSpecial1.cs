/*
 * Special bullet that moves a fixed step along its local right axis on every physics tick. When it
 * enters a trigger tagged "Road", "Road2" or "Road3", it spawns a fire effect at its position and
 * destroys itself.
 */
using UnityEngine;

public class BulletSpecial1 : MonoBehaviour {
    public GameObject effFire;  
    void Start () {
		
	}

    private void FixedUpdate()
    {
        // Moves 0.3 units per FixedUpdate with no deltaTime, so the speed per second depends on
        // the fixed timestep.
        transform.Translate(Vector3.right * 0.3f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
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
        }
    }
}
