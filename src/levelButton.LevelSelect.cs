/*
 * Sets up one level-select button. LoadInfo labels it with its number and shows the completion
 * mark from the saved Level<n> value, and a click stores the button's scene name under LevelURI
 * before loading GameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelButton : MonoBehaviour {
    public int lvl; //номер кнопки
    public string lvlUri; //Указывает название нужной сцены
    public GameObject LevelStars;
    public Text LevelText;

    /// <summary>
    /// Example: info 4 reads the key Level4. Saved values 1, 2 and 3 all show the same LevelStars
    /// object, while anything else hides it, including the default 0 for a level never saved.
    /// </summary>
    public void LoadInfo(int info) {
        this.lvl = info; //загружаем инфу для кнопки, номер кнопки в зависимости от номера в контейнере.
        this.LevelText.text = "LEVEL " + lvl;

        //проверяем завершен ли уровень
        if (PlayerPrefs.GetInt("Level" + lvl) == 1) {
            this.LevelStars.SetActive(true); //подключаем картинку с сердечком
        } else
        if (PlayerPrefs.GetInt("Level" + lvl) == 2) {
            this.LevelStars.SetActive(true); //подключаем картинку с сердечком
        } else
        if (PlayerPrefs.GetInt("Level" + lvl) == 3) {
            this.LevelStars.SetActive(true); //подключаем картинку с сердечком
        } else {
            this.LevelStars.SetActive(false); //иначе отключаем его
        }
    }

    public void btn_Level_Click() {
        PlayerPrefs.SetString("LevelURI", lvlUri);//сохраняем выбранный уровень
        Debug.Log("LevelURI = "+ lvlUri);
        SceneManager.LoadScene("GameScene");
    }
}
