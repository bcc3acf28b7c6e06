/*
 * Runs a shop panel that spends the "Money" saved in PlayerPrefs on a heart or on armor, each
 * costing 60. Closing it scales the panel to zero instead of deactivating it. Each purchase ends
 * with GetInteractableInfo, which refreshes the money text and enables both buttons only while at
 * least 60 remain, so the buttons always follow the saved balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    public Button btnHeart;
    public Button btnArmor;
    public Text moneyText;

    [Space]
    [Header("Audio settings:")]
    public AudioSource audioSource;
    public AudioClip buttonClickAudio;

    public void btn_heart()
    {
        //Звук
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = buttonClickAudio;
        audioSource.Play();

        int money = PlayerPrefs.GetInt("Money", 0);

        // A purchase needs at least 60: with 75 it goes through and 15 is stored; with 59 nothing
        // changes.
        if (money - 60 >= 0)
        {

            money -= 60;
            PlayerPrefs.SetInt("Money", money);
            // With no saved count, hearts start from 3, so the first purchase stores 4.
            PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart", 3) + 1);
        }
        GetInteractableInfo();
    }

    public void btn_armor()
    {
        //Звук
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = buttonClickAudio;
        audioSource.Play();

        int money = PlayerPrefs.GetInt("Money", 0);

        if (money - 60 >= 0)
        {

            money -= 60;
            PlayerPrefs.SetInt("Money", money);
            // Armor is set to 200 rather than added to, so buying it twice still gives 200.
            PlayerPrefs.SetFloat("Armor", 200);
        }
        GetInteractableInfo();

    }


    public void closeShop()
    {
        //Звук
        audioSource.loop = false;
        audioSource.playOnAwake = false;
        audioSource.clip = buttonClickAudio;
        audioSource.Play();

        transform.localScale = new Vector3(0, 0, 0);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            // A zero x scale means the panel is already hidden, so Escape closes it and plays the
            // sound only while it is shown.
            if (transform.localScale.x > 0)
            {
                //Звук
                audioSource.loop = false;
                audioSource.playOnAwake = false;
                audioSource.clip = buttonClickAudio;
                audioSource.Play();

                transform.localScale = new Vector3(0, 0, 0);
            }
        }
    }

    void Start()
    {
        GetInteractableInfo();
    }

    public void GetInteractableInfo()
    {
        moneyText.text = PlayerPrefs.GetInt("Money", 0).ToString();

        if (PlayerPrefs.GetInt("Money", 0) < 60)
        {
            btnHeart.interactable = false;
            btnArmor.interactable = false;
        }
        else
        {
            btnHeart.interactable = true;
            btnArmor.interactable = true;
        }
    }
}
