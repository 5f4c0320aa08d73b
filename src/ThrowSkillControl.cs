/*
 * Moves the object left at 6 units per second, applied on every physics step.
 */
using UnityEngine;

public class ThrowSkillControl : MonoBehaviour
{
	float speed = 6f;
	void Start ()
    {
		
	}
	
	void FixedUpdate ()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }
}
