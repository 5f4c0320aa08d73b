/*
 * Controls one ranged enemy that walks left at the shared Data.speedEnemy5 and despawns past x =
 * -15 or when the game-over or boss flags are set. It reads isCheckCollision from a RaycastEn5
 * found in the scene; when that is set, Attack plays a throw sound and animation once, and
 * Delayattack spawns a throwEnemy 0.5 s later. Projectile and slash tags call Hit, which scores
 * 150 and removes the enemy after 0.833 s.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EnemySP5 : MonoBehaviour {
	public GameObject bloodEffect;
	public GameObject throwEnemy;
	private GameObject crrThrow;
	public bool isEnAt;
	public static EnemySP5 enemy5;
	public Rigidbody2D rigEn5;
	public BoxCollider2D boxEn5;
	public SkeletonAnimation en5Anim;
	private RaycastEn5 ray;
	public bool isDie5;
		// Use this for initialization
	void Start () {
		boxEn5.enabled = true;
		isDie5 = false;
		// enemy5 is static and points at whichever EnemySP5 ran Start last.
		enemy5 = this;
		Data.speedEnemy5 = 7.5f;
		en5Anim.state.SetAnimation(0, "idle", true);
		// FindObjectOfType returns a scene object rather than a part of this enemy, so several
		// EnemySP5 may read and clear the same flag.
		ray = FindObjectOfType(typeof (RaycastEn5)) as RaycastEn5;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * Data.speedEnemy5 * Time.deltaTime); 
		if (transform.position.x <= -15 || Data.isGameOver || Data.isKillBoss || BossController.isStatusBoss) {
			en5Anim.state.SetAnimation(1, "idle", true);
			// Clearing the flag here also affects any other EnemySP5 reading the same object.
			ray.isCheckCollision = false;
			isEnAt = false;
			isDie5 = false;
			rigEn5.isKinematic = false;
			Destroy(gameObject);
		}
		Attack();
	}
	void Hit () {
		SoundManager.GetInstance().StartMusic(SoundS.Hitted);
		isDie5 = true;
		en5Anim.state.SetAnimation(2, "die", false);
		KillNumber();
		bloodEffect.SetActive(true);
		boxEn5.enabled = false;
		StartCoroutine(DelayEnemyDead());
		
	}
    public void Attack() {
      // isEnAt is cleared only on despawn, so each EnemySP5 throws at most once.
      if (ray.isCheckCollision && !isEnAt) {
			SoundManager.GetInstance().StartMusic(SoundS.Throw);
			en5Anim.state.SetAnimation(1, "attack", false);
			StartCoroutine(Delayattack());
			isEnAt = true;
			
      	}

    }
	 IEnumerator Delayattack() {
		yield return new WaitForSeconds(0.5f);
		
		// A hit during the 0.5 s wait sets isDie5 and cancels the throw. Otherwise the projectile
		// appears 1 left of and 1.3 above the enemy.
		if (!isDie5) {
			crrThrow = Instantiate(throwEnemy, new Vector3(transform.position.x - 1f, transform.position.y + 1.3f, transform.position.z),Quaternion.identity) as GameObject;
		}
	 }
	public void KillNumber() {
		Data.allKillCungthu++;
		Data.killNumber++;
		Data.score += 150;
		Data.allKillNumber++;
		Data.isCheckMultiKill = true;
		GameController.isCheckSound = false;
	}
	void OnTriggerEnter2D (Collider2D other) {
		switch (other.gameObject.tag) {
			case "Road":
				rigEn5.isKinematic = true;
				break;
			case "Road2":
				rigEn5.isKinematic = true;
				break;
			case "Road3":
				rigEn5.isKinematic = true;
				break;
			case "Roof1":
				rigEn5.isKinematic = true;
				break;
			case "Roof2":
				rigEn5.isKinematic = true;
				break;
			case "Roof3":
				rigEn5.isKinematic = true;
				break;
			case "Roof4":
				rigEn5.isKinematic = true;
				break;
			case "throw":
				Hit();
				Destroy(other.gameObject);
				break;
			case "throwchao":
				Hit();
				break;
			case "specialKillAllbullet":
				Hit();
				break;
			case "specialbullet1":
				Hit();
				break;
			case "slashesBox" :
				Hit();
				break;
			default:
				break;
		}
	}
	IEnumerator DelayEnemyDead () {
		yield return new WaitForSeconds(0.833f);
		bloodEffect.SetActive(false);
		Destroy(gameObject);
	}
}
