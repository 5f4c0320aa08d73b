/*
 * Moves a projectile along its own x axis at 15 units per second. Whenever Data.isShootArrow is
 * set, it turns once toward the selected player and clears the flag. It registers itself as
 * Data.arrowObj on start and is destroyed once no camera renders it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    float speedArrow;

    Vector3 dir;
    float angle;
    Quaternion rotation;
    // Start is called before the first frame update
    void Start()
    {
        Data.arrowObj = this;
        speedArrow = 15f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.right * speedArrow * Time.deltaTime);
        if (Data.isShootArrow)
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
           
            // Atan2 gives the heading in degrees from the x axis; for example, an offset of (-3,
            // 3) gives 135.
            angle = Mathf.Atan2(dir.y, dir.x) *  Mathf.Rad2Deg;
            rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(0f, 0f, angle);
            transform.rotation = rotation;
            Data.isShootArrow = false;
        }
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
