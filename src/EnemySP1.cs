/*
 * Controls one melee enemy that walks left at the shared Data.speedEnemy1. Each frame a sight
 * linecast feeds Attack, which starts an attack animation and DelayAttack; 0.27 s later a slash
 * linecast decides whether EnemyAttack lowers the player's vitality and heart bar.
 * OnTriggerEnter2D stops physics on ground tags and sends projectile and slash tags to Hit, which
 * scores the kill and destroys the enemy a second later.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EnemySP1 : MonoBehaviour {
	public GameObject sighStart, sighEnd;
	public GameObject slashStart, slashEnd;
	public GameObject bloodEffect;
	public bool isCheckcollision;
	public bool isCheckcollision2;
	public bool isEnAt;
	public bool isDie1;
	public Rigidbody2D rigEn1;
	public BoxCollider2D boxEn1;
	public SkeletonAnimation en1Anim;
	// Use this for initialization
	void Start () {
		// isDie1 belongs to this instance: its death or hit leaves the other EnemySP1 as they are.
		isDie1 = false;
		// Data.speedEnemy1 is shared, so every EnemySP1 that starts resets the speed of all of
		// them to 7.5.
		Data.speedEnemy1 = 7.5f;
		// Idle uses track 0, attacks use track 1 and death uses track 2; Spine layers higher
		// tracks over lower ones.
		en1Anim.state.SetAnimation(0, "idle", true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * Data.speedEnemy1 * Time.deltaTime); 
		// Despawns at x <= -15 or when the game ends or a boss phase begins; the state is reset
		// before Destroy.
		if (transform.position.x <= -15 || Data.isGameOver || Data.isKillBoss || BossController.isStatusBoss) {
			boxEn1.enabled = true;
			en1Anim.skeleton.SetToSetupPose();
			en1Anim.state.SetAnimation(1, "idle", true);
			isEnAt = false;
			isDie1 = false;
			rigEn1.isKinematic = false;
			// Destroy takes effect at the end of the frame, so RayCasting and Attack below still
			// run in this Update.
			Destroy(gameObject);
		}

		if (!isDie1) {
			RayCasting();
		}
		
		Attack();
	}
	private void RayCasting () {
		Debug.DrawLine(sighStart.transform.position, sighEnd.transform.position, Color.green);
		// The shifted mask keeps only the Player layer, and the result converts to true when the
		// line crosses a collider on that layer.
		isCheckcollision = Physics2D.Linecast(sighStart.transform.position, sighEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
	}
	  
    /// <summary>
    /// Disabling boxEn1 stops this collider from registering further hits, and setting isDie1 ends
    /// sight checks and cancels any pending slash damage.
    /// </summary>
    void Hit() {
		SoundManager.GetInstance().StartMusic(SoundS.Hitted);
		isDie1 = true;
		en1Anim.skeleton.SetToSetupPose();
		en1Anim.state.SetAnimation(2, "die", false);
		KillNumber();
		bloodEffect.SetActive(true);
		boxEn1.enabled = false;
		StartCoroutine(DelayEnemyDead());
		
	}
    public void Attack() {
      // isEnAt is cleared only on despawn, so each enemy attacks at most once.
      if (isCheckcollision && !isEnAt) {
          	en1Anim.skeleton.SetToSetupPose();
			// The int overload excludes 2, so numAttack is 0 or 1 and both attacks are equally
			// likely.
			int numAttack = Random.Range(0,2);
			//ti le random attack1 attack2
			if (numAttack == 0) {
				en1Anim.state.SetAnimation(1, "attack1", false);
			}else {
				en1Anim.state.SetAnimation(1, "attack2", false);
			}
			
			StartCoroutine(DelayAttack());
			isEnAt = true;
      }

    }
	IEnumerator DelayAttack () {
		// The slash line is tested 0.27 s into the animation, so a player who has left it by then
		// takes no damage.
		yield return new WaitForSeconds(0.27f);
		Debug.DrawLine(slashStart.transform.position, slashEnd.transform.position, Color.red);
		isCheckcollision2 = Physics2D.Linecast(slashStart.transform.position, slashEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
		if (isCheckcollision2 && !isDie1) {
			EnemyAttack();
			// Setting isDie1 after a hit also stops this enemy's sight checks, so its hit lands only
			// once.
			isDie1 = true;
		}
		

	}
	/// <summary>
	/// Data.vitality drops on every landed slash, shield or not. Without a shield on the selected
	/// character the bar loses 0.1, or 0.05 while Data.isUpChao is set, and nothing if
	/// Data.isSpecialSkill is set as well. For example, a bar at 1.0 falls to 0.9 in the plain
	/// case.
	/// </summary>
	void EnemyAttack() {
		Data.vitality--;
		if (Data.isUpChao) {
			if (Data.isSpecialSkill) {
				HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
			}else {
				switch(Panelshop.selectChar) {
					case 0:
						if (!Data.player.isCheckShield) {
							HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
							Data.gameControl.ShowHitPanel();
						}else {
							HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
						}
						break;
					case 1:
						if (!Data.player2.isCheckShield) {
							HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
							Data.gameControl.ShowHitPanel();
						}else {
							HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
						}
						break;
					case 2:
						if (!Data.player3.isCheckShield) {
							HearBar.heartBar.vitalityBar.fillAmount -= 0.05f;
							Data.gameControl.ShowHitPanel();
						}else {
							HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
						}
						break;
				}
			}
			 
		}else {
			switch(Panelshop.selectChar) {
				case 0:
					if (!Data.player.isCheckShield) {
						HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
						Data.gameControl.ShowHitPanel();
					}else {
						HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
					}
					break;
				case 1:
					if (!Data.player2.isCheckShield) {
						HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
						Data.gameControl.ShowHitPanel();
					}else {
						HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
					}
					break;
				case 2:
					if (!Data.player3.isCheckShield) {
						HearBar.heartBar.vitalityBar.fillAmount -= 0.1f;
						Data.gameControl.ShowHitPanel();
					}else {
						HearBar.heartBar.vitalityBar.fillAmount = HearBar.heartBar.vitalityBar.fillAmount;
					}
					break;
			}
		}
		
	}
	public void KillNumber() {
		Data.allKillKiemsy++;
		Data.killNumber++;
		Data.score += 100;
		Data.allKillNumber++;
		Data.isCheckMultiKill = true;
		GameController.isCheckSound = false;
	}
	/// <summary>
	/// Road and Roof tags make the body kinematic, so gravity stops acting on it and only Translate
	/// moves it. Among the hit tags, only throw also destroys the other object.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		switch (other.gameObject.tag) {
			case "Road":
				rigEn1.isKinematic = true;
				break;
			case "Road2":
				rigEn1.isKinematic = true;
				break;
			case "Road3":
				rigEn1.isKinematic = true;
				break;
			case "Roof1":
				rigEn1.isKinematic = true;
				break;
			case "Roof2":
				rigEn1.isKinematic = true;
				break;
			case "Roof3":
				rigEn1.isKinematic = true;
				break;
			case "Roof4":
				rigEn1.isKinematic = true;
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
		yield return new WaitForSeconds(1f);
		bloodEffect.SetActive(false);
		Destroy(gameObject);
	}
}
