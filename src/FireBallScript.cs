/*
 * Bullet behaviour for the player's gun. On spawn it picks a sprite that matches the current gun.
 * Each frame it destroys itself once it is 15 or more units from the gun along x. On a trigger hit
 * with a tile, platform or zombie, it damages a zombie by the current gun's power and then
 * destroys itself.
 */
using UnityEngine;

public class FireBallScript : MonoBehaviour {
    public SpriteRenderer thisRenderer;

    public Sprite pistol_patr;
    public Sprite m4_patr;
    public Sprite shotgun_patr;

    // Use this for initialization
    void Start () {
        // The Hatchet has no branch here, so for it the bullet keeps the prefab's own sprite.
        if(PlayerController.gun.currentGun == GunType.Pistol) {
            thisRenderer.sprite = pistol_patr;
        }
        else if(PlayerController.gun.currentGun == GunType.M4) {
            thisRenderer.sprite = m4_patr;
        }
        else if(PlayerController.gun.currentGun == GunType.Shotgun) {
            thisRenderer.sprite = shotgun_patr;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Only x is compared, so vertical distance never removes a bullet; for example, a gun at x
        // 2 and a bullet at x 17 gives a difference of 15, which destroys it.
        if (transform.position.x - PlayerController.gun.GetComponentInParent<Transform>().transform.position.x >= 15 || transform.position.x - PlayerController.gun.GetComponentInParent<Transform>().transform.position.x <= -15)
            Destroy(transform.gameObject);
    }

    public void Hit() {
        Destroy(transform.gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "tile" || col.transform.tag == "platform" || col.transform.tag == "zombie") {
            if (col.transform.tag == "zombie") {
                // The damage effect plays before the amount is chosen, so it runs even when the
                // gun matches no branch below.
                col.transform.GetComponent<ZombieController>().PlayDamage();
                // Each power is turned into text and parsed back with Int32.Parse, so the value
                // must print as a whole number or the parse throws.
                if (PlayerController.gun.currentGun == GunType.Hatchet) col.transform.GetComponent<ZombieController>().DamageZombie(System.Int32.Parse((PlayerController.mainPlayer.hatcherPower).ToString()));
                else if(PlayerController.gun.currentGun == GunType.Pistol) col.transform.GetComponent<ZombieController>().DamageZombie(System.Int32.Parse((PlayerController.mainPlayer.pistolPower).ToString()));
                else if (PlayerController.gun.currentGun == GunType.M4) col.transform.GetComponent<ZombieController>().DamageZombie(System.Int32.Parse((PlayerController.mainPlayer.m4Power).ToString()));
                else if (PlayerController.gun.currentGun == GunType.Shotgun) col.transform.GetComponent<ZombieController>().DamageZombie(System.Int32.Parse((PlayerController.mainPlayer.shotgunPower).ToString()));
            }
            // The bullet is destroyed on any of the three tags, but only zombies take damage; any
            // other tag lets it fly on.
            Destroy(transform.gameObject);
        }
    }
}
