/*
 * Editor row tied by its index num to one entry in the selected subject's Item parameter list. Key
 * and value edits are written straight into that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSubject_paramPrefab : MonoBehaviour {

    public InputField IF_key;
    public InputField IF_value;

    public int num;

    public void IF_key_Changed()
    {
        if (IF_key.text != string.Empty)
        {
            bool alreadyHas = false;
            // The scan includes entry num itself, so entering that entry's current key again
            // clears the field.
            foreach(var obj in MainEditor.itemSubjectPanel.selectedSubject.GetComponent<Item>().itemSubject.itemParams)
            {
                if (IF_key.text == obj.key)
                {
                    alreadyHas = true;
                }
            }
            if (!alreadyHas)
            {
                MainEditor.itemSubjectPanel.selectedSubject.GetComponent<Item>().itemSubject.itemParams[num].key = IF_key.text;
            }
            else
            {
                IF_key.text = string.Empty;
            }
        }
    }

    public void IF_value_Changed()
    {
        // Empty text is skipped, so the stored value keeps its last non-empty text.
        if (IF_value.text != string.Empty) {
            MainEditor.itemSubjectPanel.selectedSubject.GetComponent<Item>().itemSubject.itemParams[num].value = IF_value.text;
        }
    }

    public void btn_Delete()
    {
        // RemoveAt shifts every later entry down by one, so the later entries and their rows take
        // num one lower, and each num stays its entry's index.
        MainEditor.itemSubjectPanel.selectedSubject.GetComponent<Item>().itemSubject.itemParams.RemoveAt(num);
        foreach (ItemSubject.Params param in MainEditor.itemSubjectPanel.selectedSubject.GetComponent<Item>().itemSubject.itemParams)
            if (param.num > num) param.num--;
        foreach (GameObject row in MainEditor.itemSubjectPanel.loadedParams)
            if (row.GetComponent<ItemSubject_paramPrefab>().num > num) row.GetComponent<ItemSubject_paramPrefab>().num--;
        Destroy(this.gameObject);
    }
}
