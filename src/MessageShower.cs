using UnityEngine;
using UnityEngine.UI;

public class MessageShower : MonoBehaviour
{
    public Text MessageBox;
    private int shown;

    private void Awake()
    {
        // Registers itself globally, so only the last instance to wake receives messages.
        MainGame.msg = this;

    }
    public void ShowMessage(string msg)
    {
        MessageBox.gameObject.SetActive(true);
        MessageBox.text = msg;
        // Each call schedules its own hide after 3 s; only the latest message's timer hides the
        // box, so a newer message gets its full 3 s.
        int number = ++shown;
        vp_Timer.In(3, delegate
        {
            if (number == shown) MessageBox.gameObject.SetActive(false);
        });
    }
}
