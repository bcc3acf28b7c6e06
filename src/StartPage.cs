/*
 * Runs the main menu. On start it restores the saved sound state, shows the logo for the current
 * language, may raise the rating prompt, and enables either Continue or New Game. All persistent
 * state lives in PlayerPrefs keys that level scenes also read and write, such as Audio,
 * CurrentLevel and SelectedWorld. Each button handler plays the click clip on the effects source
 * first, then opens a panel, loads a scene or flips a setting. Awake publishes this instance to
 * MainGame.startPage, and Update maps the device back key onto closing whichever panel is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPage : MonoBehaviour { 
    public GameObject levelsPage;
    public GameObject shopPanel;
    public GameObject sureExitPanel;
    public GameObject SelectLanguagePanel;
    public GameObject RateMessage;
    
    public Sprite soundOn;
    public Sprite soundOff;
    public Image btn_sound_Image;
    public Image btn_music_Image;

    [Space]
    [Header("Logo settings:")]
    public GameObject LogoRU;
    public GameObject LogoEN;

    [Space]
    [Header("btns settings:")]
    public GameObject buttonContinue;
    public GameObject buttonNewgame;
    public Sprite green;    
    public Sprite grey;    

    [Space]
    [Header("Audio settings:")]
    public AudioListener audioListener;
    public AudioSource audioSource;
    public AudioSource effects;
    public AudioClip buttonClickAudio;
    public List<AudioClip> clips;

    /// <summary>
    /// Limits the exit interstitial to one showing for the lifetime of this component, so reopening
    /// the exit dialog does not show another ad.
    /// </summary>
    private bool interstitialShown = false;

    private string androidRatingURL = "http://play.google.com/store/apps/details?id=com.syladex.zombieraidfree";

    public void btn_AddMoney()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + 100);
        Debug.Log("money = " + PlayerPrefs.GetInt("Money"));
    }

    /// <summary>
    /// Applies the saved Audio flag, where 1 is on and 0 is off, defaulting to 1 when absent. It
    /// sets the sound button sprite, writes the flag back so the key always exists, and pauses or
    /// resumes all audio through AudioListener.pause. Only the on branch starts a music track.
    /// </summary>
    public void LoadAudioSettings()
    {
        if (PlayerPrefs.GetInt("Audio", 1) == 0)
        {
            this.btn_sound_Image.sprite = soundOff;

            PlayerPrefs.SetInt("Audio", 0);
            AudioListener.pause = true;
        }
        else
        {
            this.btn_sound_Image.sprite = soundOn;

            PlayerPrefs.SetInt("Audio", 1);
            AudioListener.pause = false;

            GenerateAudio();
        }
    }

    /// <summary>
    /// Toggles the Audio flag and also enables or disables the music AudioSource. Turning sound
    /// back on re-enables the source without choosing a new clip, unless none was chosen yet.
    /// </summary>
    public void btn_AudioSound()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        if (PlayerPrefs.GetInt("Audio", 1) == 0)
        {
            this.btn_sound_Image.sprite = soundOn;

            PlayerPrefs.SetInt("Audio", 1);
            AudioListener.pause = false;

            audioSource.enabled = true;
            if (audioSource.clip == null) GenerateAudio();
            
        }
        else
        {
            this.btn_sound_Image.sprite = soundOff;

            PlayerPrefs.SetInt("Audio", 0);
            AudioListener.pause = true;

            audioSource.enabled = false;
        }
    }
    
    public void GenerateAudio()
    {
        if (PlayerPrefs.GetInt("Audio", 1) == 1)
        {
            // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2;
            // clips must hold at least three entries or this line throws.
            audioSource.clip = clips[UnityEngine.Random.Range(0, 3)];
            audioSource.Play();
        }
    }

    public void btn_LevelsPage()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        // The level page is activated before this object is disabled; once this object is
        // inactive, this Update no longer handles the back key.
        levelsPage.SetActive(true);
        gameObject.SetActive(false);
    }

    public void btn_shop()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        shopPanel.transform.localScale = new Vector3(1, 1, 1);
        shopPanel.GetComponent<ShopPanel>().GetInteractableInfo();
    }

    public void btn_settings()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        SelectLanguagePanel.SetActive(true);
    }

    public void btn_NewGame()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        PlayerPrefs.SetInt("CurrentLevel", 1);
        SceneManager.LoadScene("SelectGameWorld");
    }

    public void btn_Continue()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        // Builds the scene name from saved progress. For example, SelectedWorld 2 and CurrentLevel
        // 5 give Level_2_5, and with nothing saved both default to 1, giving Level_1_1.
        SceneManager.LoadScene("Level_" + PlayerPrefs.GetInt("SelectedWorld", 1) + "_" + PlayerPrefs.GetInt("CurrentLevel", 1));
    }

    public void btn_Exit()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        // The confirm panel opens first. The ad is shown only if the SDK reports one loaded and
        // none has been shown yet, and the flag is set only when it is actually shown, so a later
        // press can still show it.
        sureExitPanel.SetActive(true);
        if (AppodealAds.Unity.Api.Appodeal.isLoaded(1) && !interstitialShown)
        {
            AppodealAds.Unity.Api.Appodeal.show(1);
            interstitialShown = true;
        }
    }
    public void sureExit_btn_Yes()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        Application.Quit();
    }
    public void sureExit_btn_Cancel()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        sureExitPanel.SetActive(false);
    }

    public void RateYes()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        RateMessage.SetActive(false);
        Application.OpenURL(androidRatingURL);

        // Once GameRated is 1, CheckRateMessage never shows the prompt again.
        PlayerPrefs.SetInt("GameRated", 1);
    }

    public void RateNo()
    {
        effects.loop = false;
        effects.playOnAwake = false;
        effects.clip = buttonClickAudio;
        effects.Play();

        RateMessage.SetActive(false);
    }

    private void LoadLogo() {
        if (Localisation.GetCurrentLanguage() == Languages.Russian) { //если выбранный язык русский
            LogoEN.SetActive(false);
            LogoRU.SetActive(true);
        } else {
            LogoEN.SetActive(true);
            LogoRU.SetActive(false);
        }
    }

    void Start()
    {
        LoadAudioSettings(); //загружаем настройки звука
        LoadLogo(); //загружаем лого игры
        CheckRateMessage(); //проверяем надо ли загрузить сообщение с просьбой оценить игру в Play Market

        // ifFirstLoad defaults to 1 and is cleared right here, so only the very first menu visit
        // greys out Continue and highlights New Game; every later visit enables Continue.
        if (PlayerPrefs.GetInt("ifFirstLoad", 1) == 1) { //если это первый запуск
            this.buttonContinue.GetComponent<Button>().interactable = false; //то запретить использовать кнопку "продолжить"
            this.buttonContinue.GetComponent<Image>().sprite = grey;
            this.buttonNewgame.GetComponent<Image>().sprite = green;

            PlayerPrefs.SetInt("ifFirstLoad", 0);
        } else {
            this.buttonContinue.GetComponent<Button>().interactable = true; //иначе разрешить
            this.buttonContinue.GetComponent<Image>().sprite = green;
            this.buttonNewgame.GetComponent<Image>().sprite = grey;
        }
    }

	/// <summary>
	/// Shows the prompt only when the launch counter is exactly 3, 10 or 20, the game is not rated,
	/// and the prompt was never shown. Because RateMessageShown is set at the first showing, at
	/// most one of those launches shows it.
	/// </summary>
	private void CheckRateMessage() {
		if (PlayerPrefs.GetInt("GameLaunch", 0) == 3 || PlayerPrefs.GetInt("GameLaunch", 0) == 10 || PlayerPrefs.GetInt("GameLaunch", 0) == 20) //проверяем номер запуска игры
		{
			if (PlayerPrefs.GetInt("GameRated", 0) != 1) { 
				if (PlayerPrefs.GetInt("RateMessageShown", 0) != 1) {
					RateMessage.SetActive(true);
					PlayerPrefs.SetInt("RateMessageShown", 1);
				}
			}
        }
    }
	
    void Update()
    {
        // The back key closes panels in a fixed priority: the open shop (which closes itself),
        // language panel, then rate prompt (handled as a No), then exit dialog. With nothing open
        // it calls btn_Exit, so a second press dismisses the dialog rather than quitting.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (shopPanel.transform.localScale.x > 0) {
            } else 
            if (SelectLanguagePanel.activeSelf) {
                SelectLanguagePanel.SetActive(false);
            } else 
            if (RateMessage.activeSelf) {
                RateNo();
            } else 
            if (sureExitPanel.activeSelf) {
                sureExitPanel.SetActive(false);
            } else {
                btn_Exit();
            }
        }
    }

    private void Awake() {
        // Set in Awake so the static reference exists before any Start in the scene runs.
        MainGame.startPage = this;
    }
}
