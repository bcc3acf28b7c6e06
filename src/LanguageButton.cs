using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LanguageButton : MonoBehaviour
{
    public Sprite Active; //Спрайт активной кнопки
    public Sprite NotActive; //Спрайт неактивной кнопки
    public Languages Language; //Язык кнопки

    public AudioClip ButtonClickAudio; //Звук нажатия на кнопку
    public AudioSource source; //Источник звука

    Button button;
    Image image;

    public void Start()
    {
        //Получение ссылок на компоненты
        button = GetComponent<Button>();
        image = GetComponent<Image>();

        //Добавление листенера
        button.onClick.AddListener(onButtonClick);

        //Если текущий язык совпадает с языком кнопки - установить активный спрайт
        if (Localisation.CurrentLanguage == Language)
        {
            image.sprite = Active;
        }
        //Иначе установить неактивный
        else
        {
            image.sprite = NotActive;

        }

    }

    /// <summary>
    /// Saves the chosen language and reloads the menu scene so every text is loaded again in that
    /// language.
    /// </summary>
    void onButtonClick()
    {
        //Запуск звука
        playButtonClick();

        //Указание, что нужно перезагрузить локализацию
        Localisation.LanguageLoaded = false;

        //Запись в реестр текущего языка
        PlayerPrefs.SetInt("Language", (int)Language);

        //Загрузчик сцены
        //"Обновить" сцену меню
        SceneManager.LoadScene("MenuScene");
    }

    /*Method*/
    private void playButtonClick()
    {
        source.loop = false;
        source.playOnAwake = false;
        source.clip = ButtonClickAudio;
        source.Play();
    }

}
