/*
 * Sets up a level scene, and Awake registers the instance in MainGame.game. Start applies the
 * audio settings, shows the current level number and clears MoneyTemp, the per-level coin count
 * that EndLevelPanel later banks. It then restores normal time, moves the player to the start
 * trigger and turns collisions between layer 18 and layers 15–17 and 19–24 back on.
 * NumberOfCoinsOnLevel is the total the end panel shows coins against.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class Game : MonoBehaviour
{
    public GameObject Player;
    public GameObject ControllsPanel;
    public GameObject EndLevelPanel;
    public GameObject PausePanel;
    public List<GameObject> createdTriggers = new List<GameObject>();
    public List<GameObject> createdCharacters = new List<GameObject>();
    public AudioSource audioSource;
    public AudioSource effectsSource;
    public List<AudioClip> clips = new List<AudioClip>();
    public Text monetValue;
    public int NumberOfCoinsOnLevel;

    // Create Singleton objects

    void Awake()
    {
        MainGame.game = this;

    }

    void Start()
    {
        // An Audio setting of 0 mutes everything through AudioListener.pause; otherwise music
        // still depends on AudioMusic in GenerateAudio.
        if(PlayerPrefs.GetInt("Audio",1)==1)
        {
            AudioListener.pause =false;
            GenerateAudio();
        }
        else
        {
            AudioListener.pause = true;
        }
        MainGame.msg.ShowMessage(PlayerPrefs.GetInt("CurrentLevel", 1).ToString());
        PlayerPrefs.SetInt("MoneyTemp", 0);
        
        // Time.timeScale persists across scene loads, so this restores normal speed.
        Time.timeScale = 1;
        Player.tag = "Player";
        PlayerToStartPositionTrigger();
        Physics2D.IgnoreLayerCollision(15, 18, false);
        Physics2D.IgnoreLayerCollision(16, 18, false);
        Physics2D.IgnoreLayerCollision(17, 18, false);
        Physics2D.IgnoreLayerCollision(19, 18, false);
        Physics2D.IgnoreLayerCollision(20, 18, false);
        Physics2D.IgnoreLayerCollision(21, 18, false);
        Physics2D.IgnoreLayerCollision(22, 18, false);
        Physics2D.IgnoreLayerCollision(23, 18, false);
        Physics2D.IgnoreLayerCollision(24, 18, false);
    }

    public void GenerateAudio()
    {
        if (PlayerPrefs.GetInt("AudioMusic", 1)==1)
        {
            // Integer Random.Range excludes its upper bound and picks index 0, 1 or 2, so clips
            // needs at least three entries.
            audioSource.clip = clips[Random.Range(0, 3)];
            audioSource.Play();
        }
    }

    public void PlayerToStartPositionTrigger()
    {
        // Any exception is swallowed, such as one from a listed object without a Trigger
        // component. The player then stays where it was or at the last start already found.
        try
        {
            if (createdTriggers.Count > 0)
            {

                // The return leaves only the lambda, so ForEach keeps going and the last trigger
                // coded "start" decides the position.
                createdTriggers.ForEach(obj =>
                {
                    if (obj.GetComponent<Trigger>().triggerCode == "start")
                    {
                        // Places the player one unit above the trigger and keeps the player's own
                        // z.
                        Player.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 1, Player.transform.position.z);
                        return;
                    }
                });
            }
        }
        catch
        {
            
        }
    }
}
