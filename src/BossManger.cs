/*
 * Spawns the next boss prefab when the score slider reads exactly 500, then sets it to 499.8 so
 * the spawn fires once. Data.gameControl.isCheckBoss is set while the boss exists.
 */
using UnityEngine;

public class BossManger : MonoBehaviour
{
    public GameObject[] boss;
    GameObject crrBoss;
    int idBoss;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Data.gameControl.scoreBar.value == 500)
        {
            SoundManager.GetInstance().StartMusic(SoundS.bosssml1);
            crrBoss = Instantiate(boss[idBoss], transform.position, Quaternion.identity) as GameObject;
            idBoss++;
            Data.gameControl.scoreBar.value = 499.8f;
        }
        if(crrBoss != null)
        {
            Data.gameControl.isCheckBoss = true;
        }
    }
}
