using UnityEngine;
using System.Collections;
using Spine.Unity;

/// <summary>
/// Melee enemy with a single attack animation; it follows the same flow as EnemySP1 and keeps its
/// own isDie2.
/// </summary>
public class EnemySP2 : MonoBehaviour {
	public GameObject sighStart, sighEnd;
	public GameObject slashStart, slashEnd;
	public GameObject bloodEffect;
	public bool isCheckcollision;
	public bool isCheckcollision2;
	public bool isEnAt;
	public bool isDie2;
	public Rigidbody2D rigEn2;
	public BoxCollider2D boxEn2;
	public SkeletonAnimation en2Anim;
	// Use this for initialization
	void Start () {
		// isDie2 belongs to this instance, so its dying or hitting the player leaves the rest alone.
		isDie2 = false;
		// Data.speedEnemy2 is shared, so each EnemySP2 that starts resets the speed of all of them
		// to 7.5.
		Data.speedEnemy2 = 7.5f;
		// Idle uses track 0, the attack uses track 1 and death uses track 2; Spine layers higher
		// tracks over lower ones.
		en2Anim.state.SetAnimation(0, "idle", true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * Data.speedEnemy2 * Time.deltaTime); 
		// Despawns off screen at x <= -15 or when the game ends or a boss phase begins, and resets
		// the flag first.
		if (transform.position.x <= -15 || Data.isGameOver || Data.isKillBoss || BossController.isStatusBoss) {
			boxEn2.enabled = true;
			en2Anim.state.SetAnimation(1, "idle", true);
			isEnAt = false;
			isDie2 = false;
			rigEn2.isKinematic = false;
			// Destroy takes effect at the end of the frame, so RayCasting and Attack below still
			// run in this Update.
			Destroy(gameObject);
		}

		if (!isDie2) {
			RayCasting();
		}
		
		Attack();
	}
	private void RayCasting () {
		Debug.DrawLine(sighStart.transform.position, sighEnd.transform.position, Color.green);
		// The shifted mask keeps only the Player layer, and the hit result is true when the line
		// crosses a collider on that layer.
		isCheckcollision = Physics2D.Linecast(sighStart.transform.position, sighEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
	}
	  
    /// <summary>
    /// Plays die on track 2 without resetting the setup pose first. Disabling boxEn2 stops this
    /// collider registering more hits, and isDie2 cancels a pending slash.
    /// </summary>
    void Hit() {
		SoundManager.GetInstance().StartMusic(SoundS.Hitted);
		isDie2 = true;
		en2Anim.state.SetAnimation(2, "die", false);
		KillNumber();
		bloodEffect.SetActive(true);
		boxEn2.enabled = false;
		StartCoroutine(DelayEnemyDead());
		
	}
    public void Attack() {
      // isEnAt is cleared only on despawn, so each enemy attacks at most once.
      if (isCheckcollision && !isEnAt) {	
			en2Anim.state.SetAnimation(1, "attack", false);
			StartCoroutine(DelayAttack());
			isEnAt = true;
      }

    }
	IEnumerator DelayAttack () {
		// The slash line is tested 0.27 s into the attack animation, so a player who has left it
		// by then is not hurt.
		yield return new WaitForSeconds(0.27f);
		Debug.DrawLine(slashStart.transform.position, slashEnd.transform.position, Color.red);
		isCheckcollision2 = Physics2D.Linecast(slashStart.transform.position, slashEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
		if (isCheckcollision2 && !isDie2) {
			EnemyAttack();
			// Marks isDie2 after a hit, which prevents repeat damage from this instance.
			isDie2 = true;
		}
		

	}
	/// <summary>
	/// Data.vitality drops on every landed slash, shield or not. Without a shield on the selected
	/// character the bar loses 0.1, or 0.05 while Data.isUpChao is set, and nothing if
	/// Data.isSpecialSkill is set too. A selectChar outside 0 to 2 leaves it unchanged; for
	/// example, 1.0 falls to 0.95 under isUpChao.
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
	/// Road and Roof tags make the body kinematic, so gravity no longer acts and only Translate
	/// moves it. Only the throw tag also destroys the object that hit.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		switch (other.gameObject.tag) {
			case "Road":
				rigEn2.isKinematic = true;
				break;
			case "Road2":
				rigEn2.isKinematic = true;
				break;
			case "Road3":
				rigEn2.isKinematic = true;
				break;
			case "Roof1":
				rigEn2.isKinematic = true;
				break;
			case "Roof2":
				rigEn2.isKinematic = true;
				break;
			case "Roof3":
				rigEn2.isKinematic = true;
				break;
			case "Roof4":
				rigEn2.isKinematic = true;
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
