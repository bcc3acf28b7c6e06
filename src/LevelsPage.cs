/*
 * Starts a level from the level-select page. Each world's handler builds a scene name from its
 * world number and the clicked button's label, loads that scene and saves the world and level in
 * PlayerPrefs. Awake registers the page in MainGame so other code can reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsPage : MonoBehaviour
{
    public GameObject startPage;

    void Awake()
    {
        MainGame.levelsPage = this;
    }

    public void btn_w1_LevelPlay(Text levelNum)
    {
        // An empty label means the button has no level, so nothing happens; otherwise label "4" in
        // world 2 loads scene "Level_2_4" and stores CurrentLevel 4.
        if (levelNum.text != string.Empty)
        {
            SceneManager.LoadScene("Level_1_" + levelNum.text);
            PlayerPrefs.SetInt("SelectedWorld", 1);
            PlayerPrefs.SetInt("CurrentLevel", int.Parse(levelNum.text));
        }
    }

    public void btn_w2_LevelPlay(Text levelNum)
    {
        if (levelNum.text != string.Empty)
        {
            SceneManager.LoadScene("Level_2_" + levelNum.text);
            PlayerPrefs.SetInt("SelectedWorld", 2);
            PlayerPrefs.SetInt("CurrentLevel", int.Parse(levelNum.text));
        }
    }
    public void btn_w3_LevelPlay(Text levelNum)
    {
        if (levelNum.text != string.Empty)
        {
            SceneManager.LoadScene("Level_3_" + levelNum.text);

            // The chosen world and level are stored, so the level and Continue go on from there.
            PlayerPrefs.SetInt("SelectedWorld", 3);
            PlayerPrefs.SetInt("CurrentLevel", int.Parse(levelNum.text));
        }

    }

    /// <summary>
    /// Returns to the start page by showing it and hiding this page.
    /// </summary>
    public void btn_Back_Click()
    {
        startPage.SetActive(true);
        gameObject.SetActive(false);
    }
}
