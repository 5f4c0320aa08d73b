/*
 * Keeps this object on the player that Panelshop.selectChar picks, copying that player's position
 * each physics step.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	
	void Start ()
    {
		
	}
	
	void FixedUpdate ()
    {
        // Values other than 0 to 2 leave the object where it is.
        switch (Panelshop.selectChar)
        {
            case 0:
                transform.position = Data.player.transform.position;
                break;
            case 1:
                transform.position = Data.player2.transform.position;
                break;
            case 2:
                transform.position = Data.player3.transform.position;
                break;
        }
	}
    void OnEnable()
    {
    }
}
