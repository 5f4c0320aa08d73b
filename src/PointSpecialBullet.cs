/*
 * Spawner that starts a coroutine each time it is enabled and creates a special bullet every 0.1
 * seconds while isCheck stays false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointSpecialBullet : MonoBehaviour {
    public GameObject specialBullet1;
    private GameObject crrspecialBullet1;
    private bool isCheck = false;
    void Start () {
		
	}

    private void OnEnable()
    {
        StartCoroutine(DelayIns());
    }

    
    void Update () {
		
	}

    IEnumerator DelayIns ()
    {     
        while (!isCheck)
        {
            // The integer overload of Random.Range excludes its maximum, so x is a whole number
            // from -20 to -6, while y is a float between 6.5 and 10.
            crrspecialBullet1 = Instantiate(specialBullet1, new Vector3(Random.Range(-20, -5), Random.Range(6.5f, 10.0f), 0.0f), Quaternion.identity) as GameObject;
            // A -40 degree tilt makes the bullet's local right axis point down and to the right.
            crrspecialBullet1.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -40.0f);
            yield return new WaitForSeconds(0.1f);
        }
         
    }

}
