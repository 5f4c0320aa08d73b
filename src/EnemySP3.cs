/*
 * Controls one ranged enemy that walks left at the shared Data.speedEnemy3 and despawns past x =
 * -15 or when the game-over or boss flags are set. It reads isCheckCollision from a RaycastEnemy
 * found in the scene; when that is set, Attack plays a throw sound and animation once, and
 * Delayattack spawns a throwEnemy 0.1 s later. Projectile and slash tags call Hit, which scores
 * 175 and removes the enemy after 0.833 s.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EnemySP3 : MonoBehaviour {
	public GameObject bloodEffect;
	public GameObject throwEnemy;
	private GameObject crrThrow;
	public bool isEnAt;
	public static EnemySP3 enemy3;
	public Rigidbody2D rigEn3;
	public BoxCollider2D boxEn3;
	public SkeletonAnimation en3Anim;
	private RaycastEnemy ray;
	public bool isDie3;
		// Use this for initialization
	void Start () {
		isDie3 = false;
		// enemy3 is static and points at whichever EnemySP3 ran Start last.
		enemy3 = this;
		Data.speedEnemy3 = 7.5f;
		en3Anim.state.SetAnimation(0, "idle", true);
		// FindObjectOfType returns a scene object rather than a part of this enemy, so several
		// EnemySP3 may read and clear the same flag.
		ray = FindObjectOfType(typeof (RaycastEnemy)) as RaycastEnemy;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * Data.speedEnemy3 * Time.deltaTime); 
		if (transform.position.x <= -15 || Data.isGameOver || Data.isKillBoss || BossController.isStatusBoss) {
			en3Anim.state.SetAnimation(1, "idle", true);
			// Clearing the flag here also affects any other EnemySP3 reading the same object.
			ray.isCheckCollision = false;
			isEnAt = false;
			isDie3 = false;
			rigEn3.isKinematic = false;
			Destroy(gameObject);
		}
		Attack();
	}
	void Hit () {
		SoundManager.GetInstance().StartMusic(SoundS.Hitted);
		isDie3 = true;
		en3Anim.state.SetAnimation(2, "die", false);
		KillNumber();
		bloodEffect.SetActive(true);
		boxEn3.enabled = false;
		StartCoroutine(DelayEnemyDead());
		
	}
    public void Attack() {
      // isEnAt is cleared only on despawn, so each EnemySP3 throws at most once.
      if (ray.isCheckCollision && !isEnAt) {
			SoundManager.GetInstance().StartMusic(SoundS.Throw);
			en3Anim.state.SetAnimation(1, "attack", false);
			StartCoroutine(Delayattack());
			isEnAt = true;
			
      	}

    }
	 IEnumerator Delayattack() {
		yield return new WaitForSeconds(0.1f);
		// A hit during the 0.1 s wait sets isDie3 and cancels the throw. Otherwise the projectile
		// appears 0.5 left of and 0.7 above the enemy.
		if (!isDie3) {
			crrThrow = Instantiate(throwEnemy, new Vector3(transform.position.x - 0.5f, transform.position.y + 0.7f, transform.position.z),Quaternion.identity) as GameObject;

		}
	 }
	public void KillNumber() {
		Data.allKillAmsat++;
		Data.killNumber++;
		Data.score += 175;
		Data.allKillNumber++;
		Data.isCheckMultiKill = true;
		GameController.isCheckSound = false;
	}
	void OnTriggerEnter2D (Collider2D other) {
		switch (other.gameObject.tag) {
			case "Road":
				rigEn3.isKinematic = true;
				break;
			case "Road2":
				rigEn3.isKinematic = true;
				break;
			case "Road3":
				rigEn3.isKinematic = true;
				break;
			case "Roof1":
				rigEn3.isKinematic = true;
				break;
			case "Roof2":
				rigEn3.isKinematic = true;
				break;
			case "Roof3":
				rigEn3.isKinematic = true;
				break;
			case "Roof4":
				rigEn3.isKinematic = true;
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
