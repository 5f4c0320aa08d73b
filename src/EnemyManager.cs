/*
 * Spawns enemies endlessly: OnEnable calls Spawn, which sets a prefab and a delay range by map
 * index, instantiates the prefab at this position plus (6,5,0), and then re-invokes itself.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public float Timemin;
	public float Timemax;

	private GameObject SpawnObject;
	public GameObject[] SpawnObjects;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable() {
		Spawn();
	}	
	// Update is called once per frame
	void Update () {
		
	}
	void Spawn() {
		switch (GameController.gCtr.idMap) {
			case 0:
				Timemin = 0.2f;
				Timemax = 3.0f;
				// Integer Random.Range excludes its upper bound, so map 0 picks from SpawnObjects
				// 0 to 3 and map 1 from 0 to 5. An idMap outside 0 to 3 keeps the previous prefab
				// and times.
				SpawnObject = SpawnObjects[Random.Range(0,4)];
				break;
			case 1:
				Timemin = 0.2f;
				Timemax = 2.0f;
				SpawnObject = SpawnObjects[Random.Range(0,6)];
				break;
			case 2:
				Timemin = 0.2f;
				Timemax = 1.5f;
				SpawnObject = SpawnObjects[Random.Range(0,7)];
				break;
			case 3:
				Timemin = 0.2f;
				Timemax = 1.0f;
				SpawnObject = SpawnObjects[Random.Range(0,7)];
				break;
			default:
				break;
		}
		var ob = Instantiate(SpawnObject, transform.position + new Vector3(6,5,0), Quaternion.identity) as GameObject;
		Invoke("Spawn", Random.Range(Timemin,Timemax));
	}
}
