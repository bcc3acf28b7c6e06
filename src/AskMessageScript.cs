/*
 * Dialog panel whose buttons are set by a dialog type, shown or hidden by moving and scaling its
 * transform rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskMessageScript : MonoBehaviour {
    public Text titleText;
    public Text messageText;
    public Text okButtonText;
    public Text saveButtonText;
    public Text cancelButtonText;

    public GameObject okButton;
    public GameObject saveButton;
    public GameObject cancelButton;

    int currentDialogType;
    /// <summary>
    /// Records the type; for type 1 only the OK and Cancel buttons are hidden, so just Save stays
    /// visible, and the returned result is always 0.
    /// </summary>
    public int Dialog(string title,string message, int dialogType, string ok,string save = "SAVE", string cancel = "CANCEL")
    {
        int result = 0;
        currentDialogType = dialogType;
        switch (dialogType)
        {
            case 1:
                {
                    okButton.SetActive(false);
                    cancelButton.SetActive(false);
                    break;
                }
            case 2:
                {
                    
                    break;
                }
            case 3:
                {

                    break;
                }
        }
        return result;
    }

    void ShowDialog()
    {
        this.transform.position = new Vector3(0, 0);
        this.transform.localScale = new Vector3(1, 1, 1);
    }

    void HideDialog()
    {
        // Hiding shrinks the panel to zero and parks it far off-screen, then turns all three
        // buttons back on so the next dialog starts with the full set.
        this.transform.localScale = new Vector3(0, 0);
        this.transform.position = new Vector3(9999, 9999);
        okButton.SetActive(true);
        saveButton.SetActive(true);
        cancelButton.SetActive(true);
    }
}
