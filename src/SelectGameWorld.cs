/*
 * Runs the world-selection menu. On Start it highlights the saved selected world, shows lock
 * overlays from PlayerPrefs, applies the audio settings and may start a random background track.
 * The lock state of each world is kept in "World<n>_locked", which defaults to unlocked for world
 * 1 and locked for worlds 2 and 3. SelectWorld plays a click; for an unlocked world it also resets
 * the saved lives, armor and money, records the choice and loads that world's first level. Escape
 * loads the menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectGameWorld : MonoBehaviour 
{
    [Header("World 1 lock button")]
	public GameObject lockPanel_w1;
	public GameObject lockImage_w1;
	public GameObject selected_w1;

    [Header("World 2 lock button")]
    public GameObject lockPanel_w2;
    public GameObject lockImage_w2;
    public GameObject selected_w2;

    [Header("World 3 lock button")]
    public GameObject lockPanel_w3;
    public GameObject lockImage_w3;
    public GameObject selected_w3;


    [Space]
    [Header("Audio settings:")]

	public AudioListener audioListener;

	public AudioSource audioSource;

	public AudioSource effects;

	public AudioClip buttonClickAudio;

	public List<AudioClip> clips;
    
	public void LoadAudioSettings()
	{
		// Audio 0 pauses every sound through the global AudioListener.pause; music is decided
		// separately by AudioMusic.
		if(PlayerPrefs.GetInt ("Audio", 1) == 0)
		{
			AudioListener.pause = true;
            
		}

		if(PlayerPrefs.GetInt ("AudioMusic", 1) == 1)
		{
			GenerateAudio();
		}
		else
		{
			audioSource.Stop();
		}

	}

	//Start background music
	public void GenerateAudio()
	{
		if (PlayerPrefs.GetInt ("AudioMusic", 1) == 1) 
		{
			// Random.Range with ints excludes the upper bound, so one of clips 0–2 is picked, and
			// clips needs at least three entries.
			audioSource.clip = clips [UnityEngine.Random.Range (0,3)];
			audioSource.Play ();
		}
	}
		    
	//Select World
    public void SelectWorld(int world)
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        // Choosing an unlocked world resets lives to 5, armor to 0 and money to 0; a locked one
        // (the same keys and defaults as below) changes nothing.
        if (PlayerPrefs.GetInt("World" + world + "_locked", world == 1 ? 0 : 1) == 0)
        {
            PlayerPrefs.SetInt("Heart", 5);
            PlayerPrefs.SetFloat("Armor", 0);
            PlayerPrefs.SetInt("Money", 0);
        }

		// Each branch rechecks its lock key with the same default, so a locked world only plays
		// the click.
		if (world == 1)
		{ 
			if (PlayerPrefs.GetInt ("World1_locked", 0) == 0) 
			{
				UnSelectAllWorlds ();
				selected_w1.SetActive (true);
				// Saved so that LoadWorlds highlights this world the next time the menu opens.
				PlayerPrefs.SetInt ("SelectedWorld", 1);
				SceneManager.LoadScene ("Level_1_1");
			}
		}
        else if (world == 2)
        {
            if (PlayerPrefs.GetInt("World2_locked", 1) == 0)
            {
                UnSelectAllWorlds();
                selected_w2.SetActive(true);
                PlayerPrefs.SetInt("SelectedWorld", 2);
                SceneManager.LoadScene("Level_2_1");
            }
        }
        else if (world == 3)
        {
            if (PlayerPrefs.GetInt("World3_locked", 1) == 0)
            {
                UnSelectAllWorlds();
                selected_w3.SetActive(true);
                PlayerPrefs.SetInt("SelectedWorld", 3);
                SceneManager.LoadScene("Level_3_1");
            }
        }
    }

	void UnSelectAllWorlds()
	{
		selected_w1.SetActive (false);
		selected_w2.SetActive (false);
		selected_w3.SetActive (false);
	}

	void LoadWorlds()
	{
		// The default of 1 highlights world 1 on first run. A value outside 1–3 highlights none,
		// and highlights are only switched on here, never off.
		if (PlayerPrefs.GetInt ("SelectedWorld", 1) == 1) 
		{
			selected_w1.SetActive (true);
		}
        else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 2)
        {
            selected_w2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 3)
        {
            selected_w3.SetActive(true);
        }

        // A key of 1 shows that world's lock panel and image.
        if (PlayerPrefs.GetInt ("World1_locked", 0) == 1) 
		{
			lockPanel_w1.SetActive (true);
			lockImage_w1.SetActive (true);
		}
		else
		{
			lockPanel_w1.SetActive (false);
			lockImage_w1.SetActive (false);
		}

        if (PlayerPrefs.GetInt("World2_locked", 1) == 1)
        {
            lockPanel_w2.SetActive(true);
            lockImage_w2.SetActive(true);
        }
        else
        {
            lockPanel_w2.SetActive(false);
            lockImage_w2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("World3_locked", 1) == 1)
        {
            lockPanel_w3.SetActive(true);
            lockImage_w3.SetActive(true);
        }
        else
        {
            lockPanel_w3.SetActive(false);
            lockImage_w3.SetActive(false);
        }
    }


	void Update()
	{
		// GetKey is true on every frame the key is held, not just on the press.
		if (Input.GetKey(KeyCode.Escape))
		{
            SceneManager.LoadScene("MenuScene");
		}
	}

	// Use this for initialization
	void Start () 
	{
		LoadWorlds ();
		LoadAudioSettings ();
	}	
}
