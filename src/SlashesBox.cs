/*
 * Positions the slash hitbox beside the selected player each time it is enabled. The offset
 * depends on the character, on Data.isUpChao and, for character 2, on randomSlashAnim. While
 * isUpChao is set it also travels right every physics step.
 */
using UnityEngine;

public class SlashesBox : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	void FixedUpdate ()
    {
        if (Data.isUpChao)
        {
            // The move is per fixed step and not scaled by time, which gives 25 units per second
            // at a 0.02 s step.
            transform.Translate(Vector3.right * 0.5f);
        }
	}
    private void OnEnable()
    {
        // A value outside 0 to 2 keeps the previous position.
        switch (Panelshop.selectChar)
        {
            case 0:
                if(Data.isUpChao)
                {
                    transform.position = new Vector3(Data.player.transform.position.x + 2f, Data.player.transform.position.y + 0.5f, Data.player.transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(Data.player.transform.position.x + 1.5f, Data.player.transform.position.y + 1f, Data.player.transform.position.z);
                }
                break;
            case 1:
                // Character 1 uses the same offset whether or not isUpChao is set.
                transform.position = new Vector3(Data.player2.transform.position.x +  2f, Data.player2.transform.position.y + 0.5f, Data.player2.transform.position.z);
                break;
            case 2:
                if (Data.isUpChao)
                {
                    transform.position = new Vector3(Data.player3.transform.position.x +  2f, Data.player3.transform.position.y + 0.5f, Data.player3.transform.position.z);
                }
                else
                {
                    // A randomSlashAnim of 0 places the box 1.2 above the player; any other value
                    // places it 0.1 above.
                    if (Data.player3.randomSlashAnim == 0)
                    {
                        transform.position = new Vector3(Data.player3.transform.position.x + 1.1f, Data.player3.transform.position.y + 1.2f, Data.player3.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(Data.player3.transform.position.x + 1.1f, Data.player3.transform.position.y + 0.1f, Data.player3.transform.position.z);
                    }
                }
                break;
        }
    }
}
