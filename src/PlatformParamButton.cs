/*
 * One row of the item parameters panel, showing a single waypoint of the selected item's
 * ItemPlatform: its index, x and y position, speed and pause. The itemNum text doubles as the
 * index into itemParams, so every edit and reorder writes back through
 * MainEditor.itemParamsPanel.selectedItem. Select highlights the row, records it in the panel and
 * moves the item to the row's position. The up and down buttons swap the entry with its neighbour,
 * renumber both and reload the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformParamButton : MonoBehaviour {

    public GameObject selected;

    public Text itemNum;
    public InputField IF_xPos;
    public InputField IF_yPos;
    public InputField IF_speed;
    public InputField IF_pause;

    // ===================================================================
    public void LoadData(ItemPlatform.Params parameters)
    {
        // num must equal the entry's list index, since the edit handlers parse itemNum back into
        // that index.
        itemNum.text = parameters.num.ToString();
        IF_xPos.text = parameters.xPos.ToString();
        IF_yPos.text = parameters.yPos.ToString();
        IF_speed.text = parameters.speedValue.ToString();
        IF_pause.text = parameters.pauseValue.ToString();
    }
    // ===================================================================

    public void IF_xPos_EndChange()
    {
        MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[int.Parse(itemNum.text)].xPos = float.Parse(IF_xPos.text);
    }
    public void IF_yPos_EndChange()
    {
        MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[int.Parse(itemNum.text)].yPos = float.Parse(IF_yPos.text);
    }

    public void IF_speed_EndChange() 
    {
        // Speed is clamped to 1 through 100: "0" or "-3" becomes 1 and "150" becomes 100, while
        // "100.5" is below 101 and is kept. Text that is not a number throws before anything is
        // stored.
        if ( float.Parse(IF_speed.text) <= 0 )
        {
            IF_speed.text = "1";
        }
        else if (float.Parse(IF_speed.text) >= 101)
        {
            IF_speed.text = "100";
        }
        MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[int.Parse(itemNum.text)].speedValue = float.Parse(IF_speed.text);
    }

    public void IF_pause_EndChange() 
    {
        // Pause has only a lower bound of 0, so any positive value is kept.
        if (float.Parse(IF_pause.text) < 0)
        {
            IF_pause.text = "0";
        }
        MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[int.Parse(itemNum.text)].pauseValue = float.Parse(IF_pause.text);
    }

// ============ ButtonControl ===============================
    public void btn_UpInHierarchy()
    {
        // Select runs first, so this row becomes current and the item jumps to its position before
        // the swap reorders the list. LoadItemParams is then called for the same item.
        Select();
        SwapParams(int.Parse(itemNum.text), "UP");
        MainEditor.itemParamsPanel.LoadItemParams(MainEditor.itemParamsPanel.selectedItem);
    }
    public void btn_DownInHierarchy()
    {
        Select();
        SwapParams(int.Parse(itemNum.text), "DOWN");
        MainEditor.itemParamsPanel.LoadItemParams(MainEditor.itemParamsPanel.selectedItem);
    }
    public void btn_Delete()
    {
        Select();
    }

// ==========================================================
    public void Select()
    {
        if (MainEditor.itemParamsPanel.selectedParam != null)
            {
                MainEditor.itemParamsPanel.selectedParam.UnSelect();
            }
        selected.SetActive(true);

        MainEditor.itemParamsPanel.selectedParam = this;
        MainEditor.itemParamsPanel.selectedParamNum = int.Parse(itemNum.text);
        // x and y come from the row's text fields, z is kept, and the position is local to the
        // item's parent.
        MainEditor.itemParamsPanel.selectedItem.transform.localPosition = new Vector3(float.Parse(MainEditor.itemParamsPanel.selectedParam.IF_xPos.text), float.Parse(MainEditor.itemParamsPanel.selectedParam.IF_yPos.text), MainEditor.itemParamsPanel.selectedItem.transform.localPosition.z);
    }

    public void UnSelect()
    {
        MainEditor.itemParamsPanel.selectedParam = null;
        MainEditor.itemParamsPanel.selectedParamNum = -1;
        selected.SetActive(false);
    }

    private void SwapParams(int index ,string UpOrDown)
    {
        // swapped holds the moved entry so it can be written into the neighbour's slot after that
        // slot's entry moves in.
        ItemPlatform.Params swapped = MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index];
       if (UpOrDown == "UP")
       {
           // Moving up from index 0 or down from the last index changes nothing. For example, with
           // entries A, B, C, UP on index 2 gives A, C, B and sets their num values to 1 and 2.
           if (index - 1 != -1)
           {
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index] = MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index - 1];
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index - 1] = swapped;
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index].num = index;
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index - 1].num = index - 1;
           }
       }
       else if (UpOrDown == "DOWN")
       {
           if (index + 1 != MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams.Count)
           {
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index] = MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index + 1];
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index + 1] = swapped;
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index].num = index;
               MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[index + 1].num = index + 1;
           }
       }
    }

}
