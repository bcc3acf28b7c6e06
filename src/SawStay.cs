/*
 * Plays its clip on the shared effects source and deals 100 damage to any colliding object tagged
 * Player. It looks for the PlayerController in parents first, then in children if that throws.
 */
using UnityEngine;

public class SawStay : MonoBehaviour
{
    public AudioClip audioClip;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.tag == "Player")
        {
            MainGame.game.effectsSource.clip = audioClip;
            MainGame.game.effectsSource.loop = false;
            MainGame.game.effectsSource.playOnAwake = false;
            MainGame.game.effectsSource.Play();
            try
            {
                col.gameObject.GetComponentInParent<PlayerController>().HitHealth(transform.position, 100);
            }
            catch
            {
                col.gameObject.GetComponentInChildren<PlayerController>().HitHealth(transform.position, 100);
            }
        }
    }
}
