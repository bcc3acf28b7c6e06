/*
 * Shows the end-of-level result, and Awake registers the panel in MainGame.endLevelPanel.
 * ShowEndLevel takes a result code: 0 and 2 show the lose view and 1 shows the win view. It plays
 * the matching sound and moves the level's collected coins from MoneyTemp into Money. On code 2 it
 * also sends progress back to level 1. OnEnable stops the music and fetches the effects source
 * that ShowEndLevel plays through.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.SceneManagement;

public class EndLevelPanel : MonoBehaviour
{
    /// <summary>
    /// The perfecting codes ShowEndLevel reads: lost with hearts left, won, lost with no hearts left.
    /// </summary>
    public enum typeOfEndLevel
    {
        None,
        Win,
        Lose
    }
    public Text textPerfecting;
    public Text scoreText;
    public GameObject btn_restart;
    public GameObject btn_continue;
    public GameObject losePanel;
    public GameObject winPanel;
    /// <summary>
    /// Makes ShowEndLevel do its work once per panel instance.
    /// </summary>
    bool finishShowed;
    int perfectingTemp=0;
    public AudioSource audioSource;
	public AudioClip winSound;
	public AudioClip looseSound;

    private void Awake()
    {
        MainGame.endLevelPanel = this;
    }
    private void OnEnable()
    {
        GameObject.Find("GameAudio").GetComponent<AudioSource>().Stop();
        audioSource = GameObject.Find("EffectsAudio").GetComponent<AudioSource>();
    }
    public void ShowEndLevel(int perfecting)
    {
        
        // The ad runs on each call, ahead of the finishShowed guard, so repeated calls can show it
        // again.
        if (Appodeal.isLoaded(1))
        {
            Appodeal.show(1);
        }
        if (finishShowed == false)
        {
            perfectingTemp = perfecting;
            // Shows coins collected this level against the level total, e.g. "7 / 20".
            scoreText.text = PlayerPrefs.GetInt("MoneyTemp").ToString() + " / " + MainGame.game.NumberOfCoinsOnLevel;
            if (perfecting == 0)
            {
                audioSource.clip = looseSound;
        		audioSource.Play();
                losePanel.SetActive(true);
                winPanel.SetActive(false);
                textPerfecting.text = "textLose";
                btn_restart.SetActive(true);
                PlayerController.mainPlayer.UpdateHeartBar();
                // Only the code 0 path checks hearts; when none are left, ifFirstLoad is set to 1.
                if (PlayerPrefs.GetInt("Heart") == 0)
                {
                    PlayerPrefs.SetInt("ifFirstLoad", 1);
                }
            }
            else if (perfecting == 1)
            {
                audioSource.clip = winSound;
        		audioSource.Play();
                // Shown first: GetComponentInChildren finds no Text under a hidden button.
                btn_continue.SetActive(true);
                // World 3, level 10 counts as the end of the game: the continue label changes and
                // ifFirstLoad is set. The single & evaluates both reads.
                if (PlayerPrefs.GetInt("SelectedWorld", 1) == 3 & PlayerPrefs.GetInt("CurrentLevel") == 10)
                {
                    textPerfecting.text = "textGameIsFinished";
                    btn_continue.GetComponentInChildren<Text>().text = "OKtext";
                    PlayerPrefs.SetInt("ifFirstLoad", 1);
                }
                else
                    textPerfecting.text = "textPerfect";
                losePanel.SetActive(false);
                winPanel.SetActive(true);
            }
            else if(perfecting == 2)
            {
                audioSource.clip = looseSound;
        		audioSource.Play();
                losePanel.SetActive(true);
                winPanel.SetActive(false);
                textPerfecting.text = "textLose";
                btn_restart.SetActive(true);
            }
            //сохранение денег
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + PlayerPrefs.GetInt("MoneyTemp", 0));
            // MoneyTemp has just been added into Money, and zeroing it keeps the coins from being
            // counted twice. For example, Money 50 plus MoneyTemp 7 gives 57, and MoneyTemp
            // becomes 0.
            PlayerPrefs.SetInt("MoneyTemp", 0);

            // Reads back the code stored above through the static reference that Awake set. Code 2
            // resets progress to level 1; codes 0 and 1 keep the current level.
            switch (MainGame.endLevelPanel.GetPerfectingTemp())
            {
                default:break;
                case 1:break;
                case 2:
                    {
                        PlayerPrefs.SetInt("CurrentLevel", 1);
                        break;
                    }
                    
            }
            finishShowed = true;
        }
    }
    

    /// <summary>
    /// Returns the last code ShowEndLevel accepted, or 0 before any call.
    /// </summary>
    public int GetPerfectingTemp()
    {
        return perfectingTemp;
    }
    
}
