using UnityEngine;
using UnityEngine.UI;

public class MessageShower : MonoBehaviour
{
    public Text MessageBox;

    private void Awake()
    {
        // Registers itself globally, so only the last instance to wake receives messages.
        MainGame.msg = this;

    }
    public void ShowMessage(string msg)
    {
        MessageBox.gameObject.SetActive(true);
        MessageBox.text = msg;
        // Each call schedules its own hide after 3 s, so an earlier timer can hide a newer message
        // early.
        vp_Timer.In(3, delegate
        {
            MessageBox.gameObject.SetActive(false);
        });
    }
}
