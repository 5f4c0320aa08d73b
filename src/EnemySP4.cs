using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EnemySP4 : MonoBehaviour {
	public GameObject sighStart, sighEnd;
	public GameObject slashStart, slashEnd;
	public GameObject bloodEffect;
	public bool isCheckcollision;
	public bool isCheckcollision2;
	public bool isEnAt;
	public bool isDie4;
	public Rigidbody2D rigEn4;
	public BoxCollider2D boxEn4;
	public SkeletonAnimation en4Anim;

	// Use this for initialization
	void Start () {
		// isDie4 belongs to this instance alone.
		isDie4 = false;
		// Data.speedEnemy4 is shared, so each EnemySP4 that starts resets the speed of all of them
		// to 7.5.
		Data.speedEnemy4 = 7.5f;
		// Idle loops on track 0, while attack and die both use track 1, so a death replaces an
		// attack in progress.
		en4Anim.state.SetAnimation(0, "idle", true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * Data.speedEnemy4 * Time.deltaTime); 
		// Despawns at x <= -15 or when the game ends or a boss phase begins, and resets the state
		// before Destroy.
		if (transform.position.x <= -15 || Data.isGameOver || Data.isKillBoss || BossController.isStatusBoss) {
			boxEn4.enabled = true;
			en4Anim.state.SetAnimation(1, "idle", true);
			isEnAt = false;
			isDie4 = false;
			rigEn4.isKinematic = false;
			// Destroy takes effect at the end of the frame, so RayCasting and Attack below still
			// run in this Update.
			Destroy(gameObject);
		}

		if (!isDie4) {
			RayCasting();
		}
		
		Attack();
	}
	private void RayCasting () {
		Debug.DrawLine(sighStart.transform.position, sighEnd.transform.position, Color.green);
		// The shifted mask keeps only the Player layer, and the result is true when the line
		// crosses a collider on that layer.
		isCheckcollision = Physics2D.Linecast(sighStart.transform.position, sighEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
	}
	  
    /// <summary>
    /// Disabling boxEn4 stops this collider registering more hits, and isDie4 cancels a pending
    /// slash.
    /// </summary>
    void Hit() {
		SoundManager.GetInstance().StartMusic(SoundS.Hitted);
		isDie4 = true;
		en4Anim.state.SetAnimation(1, "die", false);
		KillNumber();
		bloodEffect.SetActive(true);
		boxEn4.enabled = false;
		StartCoroutine(DelayEnemyDead());
		
	}
    public void Attack() {
      // isEnAt is cleared only on despawn, so each enemy attacks at most once.
      if (isCheckcollision && !isEnAt) {	
			en4Anim.state.SetAnimation(1, "attack", false);
			StartCoroutine(DelayAttack());
			isEnAt = true;
      }

    }
	IEnumerator DelayAttack () {
		// The slash line is tested 0.22 s into the attack animation, so a player who has left it
		// by then takes no damage.
		yield return new WaitForSeconds(0.22f);
		Debug.DrawLine(slashStart.transform.position, slashEnd.transform.position, Color.red);
		isCheckcollision2 = Physics2D.Linecast(slashStart.transform.position, slashEnd.transform.position, 1 << LayerMask.NameToLayer("Player"));
		if (isCheckcollision2 && !isDie4) {
			EnemyAttack();
			// Setting isDie4 after a hit blocks further damage from this EnemySP4.
			isDie4 = true;
		}
		

	}
	/// <summary>
	/// Data.vitality drops on every landed slash, shield or not. Without a shield on the selected
	/// character the bar loses 0.1, or 0.05 while Data.isUpChao is set, and nothing if
	/// Data.isSpecialSkill is also set; for example, 1.0 falls to 0.9 in the plain case.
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
		Data.allKillThuongsy++;
		Data.killNumber++;
		Data.score += 200;
		Data.allKillNumber++;
		Data.isCheckMultiKill = true;
		GameController.isCheckSound = false;
	}
	/// <summary>
	/// Road and Roof tags make the body kinematic, so gravity stops acting and only Translate moves
	/// it. Only throw also destroys the other object.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		switch (other.gameObject.tag) {
			case "Road":
				rigEn4.isKinematic = true;
				break;
			case "Road2":
				rigEn4.isKinematic = true;
				break;
			case "Road3":
				rigEn4.isKinematic = true;
				break;
			case "Roof1":
				rigEn4.isKinematic = true;
				break;
			case "Roof2":
				rigEn4.isKinematic = true;
				break;
			case "Roof3":
				rigEn4.isKinematic = true;
				break;
			case "Roof4":
				rigEn4.isKinematic = true;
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
		yield return new WaitForSeconds(1.5f);
		bloodEffect.SetActive(false);
		Destroy(gameObject);
	}
}
