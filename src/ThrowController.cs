/*
 * Moves a projectile right and destroys it past a limit. Tag "throw" moves at 10 units per second
 * and is removed at x ≥ 9; any other tag moves at 100 and is removed at x ≥ 5.
 */
using UnityEngine;

public class ThrowController : MonoBehaviour
{
    public TrailRenderer trailThrow;
    public float speedThrow;
    void Start()
    {
        if (gameObject.tag == "throw")
        {
            speedThrow = 10f;
            trailThrow.sortingOrder = 10;
        }
        else speedThrow = 100f;
    }
    void FixedUpdate()
    {
        if (gameObject.tag == "throw")
        {
            if (transform.position.x >= 9f)
            {
                Destroy(gameObject);
            }
        }
        else
            if (transform.position.x >= 5f)
        {
            Destroy(gameObject);
        }
        // Destroy takes effect after the current step, so this move still runs once after the
        // limit is passed.
        transform.Translate(Vector3.right * speedThrow * Time.deltaTime);
    }
}
