/*
 * Handles a pickup touched by an object tagged Player. It plays a sound on the shared effects
 * source, then, by type, adds ammo and selects that gun, heals 50, or adds coins, and destroys
 * itself. A collider named Body holds the Gun or PlayerController itself; any other Player
 * collider is searched upward through its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemPickup : MonoBehaviour
{
    /// <summary>
    /// Amounts granted per type; only the field matching type is used.
    /// </summary>
    public int pistol, m4, shotgun, money;
    public pickupType type;
    public AudioClip audioClip, audioClipMoney;
    public Text monetValue; 
    bool Picked;


    /// <summary>
    /// Medic and coin types match no branch and leave the weapon unchanged.
    /// </summary>
    public void AutoWeaponSetter(pickupType WeaponType)
    {
        if (WeaponType == pickupType.pistol)
        {
            PlayerController.gun.SetWeaponTo(GunType.Pistol);
        }
        else if(WeaponType == pickupType.m4)
        {
            PlayerController.gun.SetWeaponTo(GunType.M4);
        }
        else if(WeaponType == pickupType.shotgun)
        {
            PlayerController.gun.SetWeaponTo(GunType.Shotgun);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Picked keeps a second overlapping collider (the body or a child) from granting the
        // pickup or playing its sound again before the Destroy takes effect.
        if(col.transform.tag == "Player" && Picked == false)
        {
            // Coins get their own clip; every other type uses audioClip.
            if(type != pickupType.monet)
            {
                MainGame.game.effectsSource.loop = false;
                MainGame.game.effectsSource.playOnAwake = false;
                MainGame.game.effectsSource.clip = audioClip;
                MainGame.game.effectsSource.Play();
            }
            else
            {
                MainGame.game.effectsSource.loop = false;
                MainGame.game.effectsSource.playOnAwake = false;
                MainGame.game.effectsSource.clip = audioClipMoney;
                MainGame.game.effectsSource.Play();
            }
            // Chooses where to find the components: on the collider itself when it is named Body,
            // otherwise in its parents.
            if(col.transform.name == "Body")
            {
                if(type == pickupType.pistol)
                {

                    // Ammo is added first, then AutoWeaponSetter switches the player's gun to the
                    // same type.
                    col.transform.GetComponent<Gun>().AddPatrons(GunType.Pistol, pistol);
                    AutoWeaponSetter(pickupType.pistol);
                }
                else if(type == pickupType.m4)
                {
                    col.transform.GetComponent<Gun>().AddPatrons(GunType.M4, m4);
                    AutoWeaponSetter(pickupType.m4);
                }
                else if (type == pickupType.shotgun)
                {
                    col.transform.GetComponent<Gun>().AddPatrons(GunType.Shotgun, shotgun);
                    AutoWeaponSetter(pickupType.shotgun);
                }
                else if (type == pickupType.medic)
                {
                    // Health is added before the bar is refreshed, so the bar shows the new value.
                    col.transform.GetComponent<PlayerController>().player.AddHealth(50);
                    col.transform.GetComponent<PlayerController>().UpdateHealthBar();
                }
                else if (type == pickupType.monet)
                {
                    // Coins build up in the "MoneyTemp" pref, starting from 0 if it is unset, and
                    // the coin display shows the new total.
                    PlayerPrefs.SetInt("MoneyTemp", PlayerPrefs.GetInt("MoneyTemp", 0) + money);
                    MainGame.game.monetValue.text = PlayerPrefs.GetInt("MoneyTemp", 0).ToString();
                    Debug.Log("GetMONETKA");
                }
                Picked = true;
                Destroy(this.gameObject);
            }
            else
            {
                if(type == pickupType.pistol && Picked == false)
                {
                    col.transform.GetComponentInParent<Gun>().AddPatrons(GunType.Pistol, pistol);
                    AutoWeaponSetter(pickupType.pistol);
                    Picked = true;
                }
                else if(type == pickupType.m4 && Picked == false)
                {
                    col.transform.GetComponentInParent<Gun>().AddPatrons(GunType.M4, m4);
                    AutoWeaponSetter(pickupType.m4);
                    Picked = true;
                }
                else if (type == pickupType.shotgun && Picked == false)
                {
                    col.transform.GetComponentInParent<Gun>().AddPatrons(GunType.Shotgun, shotgun);
                    AutoWeaponSetter(pickupType.shotgun);
                    Picked = true;
                }
                else if (type == pickupType.medic && Picked == false)
                {
                    col.transform.GetComponentInParent<PlayerController>().player.AddHealth(50);
                    col.transform.GetComponentInParent<PlayerController>().UpdateHealthBar();
                    Picked = true;
                }
                else if (type == pickupType.monet && Picked == false)
                {
                    PlayerPrefs.SetInt("MoneyTemp", PlayerPrefs.GetInt("MoneyTemp", 0) + money);
                    MainGame.game.monetValue.text = PlayerPrefs.GetInt("MoneyTemp", 0).ToString();
                    Picked = true;
                    Debug.Log("GetMONETKA1111");
                }
                // The object is removed whatever its type, once the matching branch has granted
                // the pickup.
                Destroy(this.gameObject);
            }
        }
    }
}
