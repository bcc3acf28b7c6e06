/*
 * Manages the player's weapon: the current GunType, the patron count for each gun, the info-panel
 * icons, the patronsValue text and the animator idle triggers. SetWeapon steps around the fixed
 * cycle Hatchet, Pistol, M4, Shotgun, Hatchet, while SetWeaponTo jumps straight to one weapon.
 * AutosetWeapon picks a gun that still has patrons. Fire spends patrons and spawns amm instances
 * from delayed vp_Timer callbacks. After 0.2 s it clears the Attack animator bool and calls
 * AutosetWeapon once the count reaches zero. Awake stores this instance in the static
 * PlayerController.gun.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
	public PlayerController playerController;
	
	public GameObject w_hatchet, w_pistol, w_m4, w_shotgun;
	public GameObject w_panel;
	
	public GameObject p_pistol, p_m4, p_shotgun;
	
	public Text patronsValue;
	
	public GameObject amm, hatchet;
	
	/// <summary>
	/// Starting counts. Fire takes 1 per pistol or shotgun shot and 3 per M4 burst.
	/// </summary>
	public int pistolPatron = 20, m4Patron = 100, shotgunPatron = 35;
	
	
	public AudioSource audioSource;
	public AudioClip cHatchet, cPistol, cM4, cShotgun;
	public GunType currentGun;

	public float weaponPower = 5f;
	/// <summary>
	/// Horizontal force applied once to each spawned amm Rigidbody2D; its sign follows
	/// playerController.facingRight at the moment of spawning.
	/// </summary>
	private float speedAmm = 500;

	void Awake() {
		// Static registration: with several Gun components, the last one to run Awake is the one
		// other scripts reach.
		PlayerController.gun = this;
	}

	/// <summary>
	/// Turns off every w_ weapon icon and p_ patron icon. Each weapon switch calls this first and
	/// then enables only the pair for the new gun; the hatchet has no p_ icon.
	/// </summary>
	public void HideAllWeaponsInPlayerInfoPanel() {
		w_hatchet.SetActive (false);
		w_pistol.SetActive (false);
		w_m4.SetActive (false);
		w_shotgun.SetActive (false);
		
		p_pistol.SetActive (false);
		p_m4.SetActive (false);
		p_shotgun.SetActive (false);
	}

	/// <summary>
	/// Unlike SetWeaponTo, this always fires the idle trigger and never checks patrons, so it can
	/// select a gun showing 0. If currentGun matches none of the four branches, only w_panel is
	/// shown.
	/// </summary>
	public void SetWeapon() {
		w_panel.SetActive(true);
		if (currentGun == GunType.Shotgun) {
			// Hatchet 
			currentGun = GunType.Hatchet;
			HideAllWeaponsInPlayerInfoPanel();
			// The hatchet uses no patrons, so the count text is blanked.
			patronsValue.text = string.Empty;
			w_hatchet.SetActive(true);
			playerController.animator.SetTrigger("ToIdleWithHatchet");
		} else if (currentGun == GunType.Hatchet) {
			// Pistol
			currentGun = GunType.Pistol;
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = pistolPatron.ToString();
			w_pistol.SetActive(true);
			p_pistol.SetActive(true);
			playerController.animator.SetTrigger("ToIdleWithPistol");
		} else if (currentGun == GunType.Pistol) {
			// M4
			currentGun = GunType.M4;
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = m4Patron.ToString();
			w_m4.SetActive(true);
			p_m4.SetActive(true);
			playerController.animator.SetTrigger("ToIdleWithM4");
		} else if (currentGun == GunType.M4) {
			// Shotgun
			currentGun = GunType.Shotgun;
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = shotgunPatron.ToString();
			w_shotgun.SetActive(true);
			p_shotgun.SetActive(true);
			playerController.animator.SetTrigger("ToIdleWithShotgun");
		}
	}
	
	
	/// <summary>
	/// Adds value to the count for gType. The text refreshes only when that gun is the one shown,
	/// so patrons for another gun are stored silently. A Hatchet gType matches no branch and
	/// changes nothing.
	/// </summary>
	public void AddPatrons(GunType gType, int value) {
		if (gType == GunType.Pistol) {
			pistolPatron += value;
			if (currentGun == GunType.Pistol) {
				patronsValue.text = pistolPatron.ToString();
			}
		} else if (gType == GunType.M4) {
			m4Patron += value;
			if(currentGun == GunType.M4) {
				patronsValue.text = m4Patron.ToString();		
			}
		} else if (gType == GunType.Shotgun) {
			shotgunPatron += value;
			if(currentGun == GunType.Shotgun) {
				patronsValue.text = shotgunPatron.ToString();		
			}
		}
	}
	
	
	/// <summary>
	/// The animator trigger fires only when the weapon actually changes, so choosing the current
	/// gun again refreshes the panel without replaying the idle transition. currentGun is assigned
	/// last, so each comparison still sees the previous weapon.
	/// </summary>
	public void SetWeaponTo(GunType gunType) {
		if (gunType == GunType.Hatchet) {
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = string.Empty;
			w_hatchet.SetActive(true);
			
			if (currentGun != GunType.Hatchet) {
				playerController.animator.SetTrigger("ToIdleWithHatchet");
			}
			
			currentGun = GunType.Hatchet;
		} else if (gunType == GunType.Pistol) {
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = pistolPatron.ToString();
			w_pistol.SetActive(true);		
			p_pistol.SetActive(true);
			
			if (currentGun != GunType.Pistol) {
				playerController.animator.SetTrigger("ToIdleWithPistol");
			}

			currentGun = GunType.Pistol;
		} else if (gunType == GunType.M4) {
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = m4Patron.ToString();		
			w_m4.SetActive(true);
			p_m4.SetActive(true);
			
			if (currentGun != GunType.M4) {
				playerController.animator.SetTrigger("ToIdleWithM4");
			}
			
			currentGun = GunType.M4;
		} else if (gunType == GunType.Shotgun) {
			HideAllWeaponsInPlayerInfoPanel();
			patronsValue.text = shotgunPatron.ToString();		
			w_shotgun.SetActive(true);
			p_shotgun.SetActive(true);
			
			if (currentGun != GunType.Shotgun) {
				playerController.animator.SetTrigger("ToIdleWithShotgun");
			}
			
			currentGun = GunType.Shotgun;
		}
	}
	
	
	/// <summary>
	/// Fallback order: from Pistol it tries M4, then Shotgun; from M4 it tries Shotgun, then
	/// Pistol; from Shotgun it tries Pistol, then M4. If none has patrons, it falls back to the
	/// Hatchet. Example: M4 empty, shotgun 0, pistol 5 gives Pistol. A current Hatchet matches no
	/// branch and is left as it is.
	/// </summary>
	public void AutosetWeapon() {
		if(currentGun == GunType.Pistol ) { 
			// Если текущее оружие - pistol
			if(m4Patron > 0) { 
				// если есть патроны для m4
				currentGun = GunType.M4;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = m4Patron.ToString();
				w_m4.SetActive(true);
				p_m4.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithM4");
			} else if (shotgunPatron > 0) {
				// если есть патроны для ружья
				currentGun = GunType.Shotgun;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = shotgunPatron.ToString();
				w_shotgun.SetActive(true);
				p_shotgun.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithShotgun");
			} else {
				currentGun = GunType.Hatchet;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = string.Empty;
				w_hatchet.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithHatchet");
			}
		} else if (currentGun == GunType.M4) {
			
			if(shotgunPatron > 0) {
				currentGun = GunType.Shotgun;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = shotgunPatron.ToString();
				w_shotgun.SetActive(true);
				p_shotgun.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithShotgun");
			} else if (pistolPatron > 0) {
				currentGun = GunType.Pistol;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = pistolPatron.ToString();
				w_pistol.SetActive(true);
				p_pistol.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithPistol");
			}else {
				currentGun = GunType.Hatchet;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = string.Empty;
				w_hatchet.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithHatchet");
			}
			
		} else if (currentGun == GunType.Shotgun) {
			
			
			if(pistolPatron > 0) {
				currentGun = GunType.Pistol;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = pistolPatron.ToString();
				w_pistol.SetActive(true);
				p_pistol.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithPistol");
			} else if (m4Patron > 0) {
				currentGun = GunType.M4;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = m4Patron.ToString();
				w_m4.SetActive(true);
				p_m4.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithM4");
			} else {
				currentGun = GunType.Hatchet;
				HideAllWeaponsInPlayerInfoPanel();
				
				patronsValue.text = string.Empty;
				w_hatchet.SetActive(true);
				
				playerController.animator.SetTrigger("ToIdleWithHatchet");
			}
			
		}
	}


	
	/// <summary>
	/// Nothing happens while health is 0 or below. With a gun whose count is 0, no weapon branch
	/// matches, but the stopper reset and the 0.7 s run-sound check below still happen.
	/// </summary>
	public void Fire()	{
		if (playerController.player.GetHealth() > 0) {

			// Перебиваем остановку (реакция на нажатие в игре)
			if(PlayerController.mainPlayer.stopper) {
				PlayerController.mainPlayer.stopper = false;
			}
			
			// The spawn point is 1 unit ahead in the facing direction and 0.25 up, computed once,
			// so the delayed spawns use the position at the moment of firing. The force direction
			// inside the callbacks reads facingRight when each callback runs.
			Vector3 newVect;
			if(playerController.facingRight) {
				newVect = new Vector3(transform.position.x + 1f, transform.position.y + 0.25f , transform.position.z);
			} else {
				newVect = new Vector3(transform.position.x - 1f, transform.position.y + 0.25f , transform.position.z);
			}
			
			
			if(currentGun == GunType.Pistol && pistolPatron > 0) {
				
				// Attack stays true until the 0.2 s timer below clears it.
				if(!playerController.animator.GetBool("Attack")) {
					playerController.animator.SetBool("Attack", true);
				}
				
				
				
				audioSource.clip = cPistol;
				audioSource.loop = false;
				audioSource.Play();
				// The count drops before the amm spawns 0.05 s later, so a second Fire inside that
				// window already sees the reduced count.
				pistolPatron -= 1;
				
				vp_Timer.In(0.05f, delegate {
					
					GameObject ammInst = Instantiate(amm, newVect, transform.rotation);
					ammInst.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					if(playerController.facingRight) {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(speedAmm, 0));
					} else {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedAmm, 0));
					}
					
				});
				
				
				if(pistolPatron > 0) {
					patronsValue.text = pistolPatron.ToString();
				} else {
					patronsValue.text = "0";		
				}
				
				// AutosetWeapon checks the count when this callback runs, so patrons added within
				// these 0.2 s keep the pistol selected.
				vp_Timer.In(0.2f, delegate {
					playerController.animator.SetBool("Attack", false);
					
					// Если закончились патроны, ищем и ставим оружие
					if(pistolPatron <= 0) {
						AutosetWeapon();
					}

				});
			} else if (currentGun == GunType.M4 && m4Patron > 0) {
				
				if(!playerController.animator.GetBool("Attack")) {
					playerController.animator.SetBool("Attack", true);
				}
				
				audioSource.clip = cM4;
				audioSource.loop = false;
				audioSource.Play();
				// The burst always takes 3. With 2 left, the count becomes -1 and the else branch
				// below sets it to 0, while all three amm instances still spawn.
				m4Patron -= 3;
				
				
				// The nested timers spawn the three amm instances at about 0.05, 0.15 and 0.25 s
				// after Fire. The third one comes after the 0.2 s callback below has already
				// cleared Attack.
				vp_Timer.In(0.05f, delegate {
					
					GameObject ammInst = Instantiate(amm, newVect, transform.rotation);
					ammInst.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					if(playerController.facingRight) {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(speedAmm, 0));
					} else {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedAmm, 0));
					}
					
					
					vp_Timer.In(0.1f, delegate {
						GameObject ammInst2 = Instantiate(amm, newVect, transform.rotation);
						ammInst2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
						if(playerController.facingRight) {
							ammInst2.GetComponent<Rigidbody2D>().AddForce(new Vector2(speedAmm, 0));
						} else {
							ammInst2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedAmm, 0));
						}
						
						vp_Timer.In(0.1f, delegate {
							GameObject ammInst3 = Instantiate(amm, newVect, transform.rotation);
							ammInst3.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
							if(playerController.facingRight) {
								ammInst3.GetComponent<Rigidbody2D>().AddForce(new Vector2(speedAmm, 0));
							} else {
								ammInst3.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedAmm, 0));
							}
							
						});//3
					});//2
				});//1
				
				
				
				if(m4Patron > 0) {
					patronsValue.text = m4Patron.ToString();		
				} else {
					m4Patron = 0;
					patronsValue.text = "0";
				}
				
				vp_Timer.In(0.2f, delegate {
					playerController.animator.SetBool("Attack", false);
					
					// Если закончились патроны, ищем и ставим оружие
					if(m4Patron <= 0) {
						AutosetWeapon();
					}

				});
			} else if (currentGun == GunType.Shotgun && shotgunPatron > 0) {
				
				if(!playerController.animator.GetBool("Attack")) {
					playerController.animator.SetBool("Attack", true);
				}
				
				audioSource.clip = cShotgun;
				audioSource.loop = false;
				audioSource.Play();
				// The shotgun takes 1 patron and spawns one amm, like the pistol; only the clip
				// and the counter differ.
				shotgunPatron -= 1;
				
				vp_Timer.In(0.05f, delegate {
					
					GameObject ammInst = Instantiate(amm, newVect, transform.rotation);
					ammInst.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
					if(playerController.facingRight) {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(speedAmm, 0));
					} else {
						ammInst.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedAmm, 0));
					}
					
				});
				
				
				if(shotgunPatron > 0) {
					patronsValue.text = shotgunPatron.ToString();
				} else {
					patronsValue.text = "0";		
				}
				
				vp_Timer.In(0.2f, delegate {
					playerController.animator.SetBool("Attack", false);
					
					// Если закончились патроны, ищем и ставим оружие
					if(shotgunPatron <= 0) {
						AutosetWeapon();
					}

				});
			} else if (currentGun == GunType.Hatchet) {
				// The hatchet uses no patrons. The sound plays and the hatchet object turns on at
				// 0.18 s, Attack clears at 0.2 s, and the hatchet turns off at 0.5 s, so it stays
				// active for about 0.32 s.
				vp_Timer.In(0.18f, delegate {
					audioSource.clip = cHatchet;
					audioSource.loop = false;
					audioSource.Play();
					hatchet.SetActive(true);
				});
				playerController.animator.SetBool("Attack", true);
				
				
				
				vp_Timer.In(0.2f, delegate {
					playerController.animator.SetBool("Attack", false);
				});
				
				vp_Timer.In(0.5f, delegate {
					hatchet.SetActive(false);
				});
				
				
				
			}
			
			// Each shot replaced the clip on the shared audioSource with a one-shot sound. After
			// 0.7 s, if the player is still moving, the looping cRun clip is restored. This runs
			// for every branch, including when nothing fired.
			vp_Timer.In(0.7f, delegate {
				if(playerController.goRight || playerController.goLeft) {
					audioSource.clip = playerController.cRun;
					audioSource.loop = true;
					audioSource.Play();
				}
			});
			

			
			
		}
		
	}
}
