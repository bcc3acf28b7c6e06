/*
 * Connects the in-level UI to the player and to level flow. Movement, jump, fire and weapon
 * buttons forward to PlayerController, while pause, restart, continue and menu buttons change
 * Time.timeScale, panels and scenes. Other handlers first play the click clip on
 * MainGame.game.effectsSource. Progress uses the same PlayerPrefs keys as the menu, SelectedWorld
 * and CurrentLevel, which btn_Continue advances before loading the next Level_world_level scene.
 * Pausing pairs PausePanel and blockPanelOnStartLevel with timeScale 0, and btn_Play undoes all
 * three.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasLoader : MonoBehaviour {
    [Header("Audio settings:")]
    public AudioClip buttonClick;

    [Header("CanvasLoader settings:")]
    [Space]
    public PlayerController playerController;

    public GameObject ControllsPanel;
    public GameObject EndLevelPanel;

    public Button btn_jump;
    public Scrollbar healthBar;
    public Scrollbar armorBar;
    public Text heartValue;
    public GameObject PausePanel;

    public GameObject w_hatchet;
    public GameObject w_pistol;
    public GameObject w_m4;
    public GameObject w_shotgun;
    public GameObject w_panel;

    public GameObject p_pistol;
    public GameObject p_m4;
    public GameObject p_shotgun;

    public Text patronsValue;

    public GameObject blockPanelOnStartLevel;

    public GameObject AreYouSureToExitPanel;

    public GameObject instructionsPanel;

    /// <summary>
    /// Press and release are forwarded as separate In and Out calls to PlayerController.
    /// </summary>
    public void btn_Left_In() {
        playerController.btn_GoLeft_In();
    }
    public void btn_Left_Out() {
        playerController.btn_GoLeft_Out();
    }

	//проверяет перешло ли приложение в фокус и вызывает паузу
    void OnApplicationFocus(bool focus){
        if (focus){
            btn_Pause_Click();
        }
    }

    public void btn_Pause_Click() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        // The start block panel is reused to cover the level while paused; timeScale 0 freezes
        // time-scaled updates.
        blockPanelOnStartLevel.SetActive(true);
        PausePanel.SetActive(true);
        Time.timeScale = 0; //пауза
    }

    public void btn_Right_In() {
        playerController.btn_GoRight_In();
    }

    public void btn_Right_Out() {
        playerController.btn_GoRight_Out();
    }

    public void btn_Jump_In() {
        playerController.btn_Jump_In();
    }

    public void btn_Jump_Out() {
        playerController.btn_Jump_Out();
    }

    public void btn_Fire() {
        playerController.btn_Fire();
    }

    public void btn_SetWeapon() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        playerController.btn_SetWeapon();
    }

    public void btn_Play() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        blockPanelOnStartLevel.SetActive(false);
        PausePanel.SetActive(false);
        Time.timeScale = 1; //продолжаем игру
    }

    public void btn_Restart() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        // The restart path depends on GetPerfectingTemp. A value of 0 reloads the current scene,
        // and 2 resets CurrentLevel to 1 and loads level 1 of world 1, 2 or 3. Any other value, or
        // a world outside 1 to 3, loads nothing.
        if (MainGame.endLevelPanel.GetPerfectingTemp() == 0) { //если только один уровень в мире, то при проигрыше выходит 2 раза так
            SceneManager.LoadScene(Application.loadedLevel); //загружает текущий уровень
        } else if (MainGame.endLevelPanel.GetPerfectingTemp() == 2) { //если перелистывали уровни
            PlayerPrefs.SetInt("CurrentLevel", 1);

            if (PlayerPrefs.GetInt("SelectedWorld", 1) == 1) {
                SceneManager.LoadScene("Level_1_1");
            }
            else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 2) {
                SceneManager.LoadScene("Level_2_1");
            }
            else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 3) {
                SceneManager.LoadScene("Level_3_1");
            }
        }
    }

    public void btn_Continue() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        // Level 10 ends a world. World 1 moves to world 2 level 1 and clears World2_locked, world
        // 2 likewise opens world 3, and world 3 resets to world 1 and loads the menu.
        if (PlayerPrefs.GetInt("SelectedWorld", 1) == 1 & PlayerPrefs.GetInt("CurrentLevel") == 10) {
            PlayerPrefs.SetInt("SelectedWorld", 2);
            PlayerPrefs.SetInt("CurrentLevel", 1);
            PlayerPrefs.SetInt("World2_locked", 0);
            SceneManager.LoadScene("Level_" + PlayerPrefs.GetInt("SelectedWorld", 2) + "_" + PlayerPrefs.GetInt("CurrentLevel", 1));
        } else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 2 & PlayerPrefs.GetInt("CurrentLevel") == 10) {
            PlayerPrefs.SetInt("SelectedWorld", 3);
            PlayerPrefs.SetInt("CurrentLevel", 1);
            PlayerPrefs.SetInt("World3_locked", 0);
            SceneManager.LoadScene("Level_" + PlayerPrefs.GetInt("SelectedWorld", 3) + "_" + PlayerPrefs.GetInt("CurrentLevel", 1));
        } else if (PlayerPrefs.GetInt("SelectedWorld", 1) == 3 & PlayerPrefs.GetInt("CurrentLevel") == 10) {
            PlayerPrefs.SetInt("SelectedWorld", 1);
            PlayerPrefs.SetInt("CurrentLevel", 1);
            SceneManager.LoadScene("MenuScene");
        } else {
            // Otherwise the level number is increased, so world 1 level 4 saves 5 and loads
            // Level_1_5. The checks above read CurrentLevel with no default, so an unset key reads
            // 0 there, lands here and saves 2.
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);
            SceneManager.LoadScene("Level_" + PlayerPrefs.GetInt("SelectedWorld", 1) + "_" + PlayerPrefs.GetInt("CurrentLevel", 1));
        }
    }
    public void btn_Menu() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        SceneManager.LoadScene("MenuScene");
    }

    public void surePanel_btn_Yes() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        SceneManager.LoadScene("MenuScene");
    }

    public void surePanel_btn_Cancel() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        AreYouSureToExitPanel.SetActive(false);
    }

    public void btn_MenuFromPause() {
        MainGame.game.effectsSource.loop = false;
        MainGame.game.effectsSource.playOnAwake = false;
        MainGame.game.effectsSource.clip = this.buttonClick;
        MainGame.game.effectsSource.Play();

        // Opens only the confirm panel; the scene load happens in surePanel_btn_Yes.
        AreYouSureToExitPanel.SetActive(true);
    }

	void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) { //если нажали на телефоне кнопку "назад"
            // If instructions are up, the back key closes them and restores time. Otherwise it
            // toggles between pause and play through the same handlers the buttons use.
            if (!instructionsPanel.active) {
                if (PausePanel.active) {
                    btn_Play();
                } else {
                    btn_Pause_Click();
                }
            } else {
                instructionsPanel.SetActive(false);
                Time.timeScale = 1; //продолжаем игру
            }
        }
    }
#region Start

    void Start() {
        // Only world 1 level 1 shows the instructions, with time stopped until something sets
        // timeScale back.
        if (PlayerPrefs.GetInt("SelectedWorld", 1) == 1 & PlayerPrefs.GetInt("CurrentLevel", 1) == 1) { //если название текущей сцены это Level_1_1
            instructionsPanel.SetActive(true);
            Time.timeScale = 0; //пауза
        }
        //блокируем экран на полторы секунды для того чтобы дать игроку время увидеть уровень
        vp_Timer.In(1.5f, () => { blockPanelOnStartLevel.SetActive(false); });
    }
  #endregion
}
