/*
 * Type button in the item creation form.
 */
using UnityEngine;
using UnityEngine.UI;

public class typeItemButtonChecking : MonoBehaviour {

    public GameObject selected;
    public Text typeName;
    public MapItems.Types type;


    public void btn_Click()
    {
        // All type buttons are cleared first, so only this one stays highlighted.
        MainEditor.itemBar.UncheckAllTypeButton();
        MainEditor.itemCreatePanel.SelectType(type);
        selected.SetActive(true);
        MainEditor.itemCreatePanel.itemTypeTF.text = typeName.text;
    }

    public void selectItem()
    {
        // Unlike btn_Click, this neither clears the other buttons nor calls SelectType.
        MainEditor.itemCreatePanel.itemTypeTF.text = typeName.text;
        selected.SetActive(true);
    }


    public void unselect()
    {
        selected.SetActive(false);
    }


}
