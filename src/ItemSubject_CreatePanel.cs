/*
 * One parameter row in the item creation panel. It writes its key and value fields into its own
 * Params object. Rows are listed in MainEditor.itemCreatePanel.SubjectParamsList, and deleting a
 * row removes it from that list and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSubject_CreatePanel : MonoBehaviour {
    
    public InputField IF_key;
    public InputField IF_value;
    public ItemSubject.Params param = new ItemSubject.Params();

    public void IF_KeyChanged()
    {
        // Empty text is ignored, so param.key keeps its last value.
        if (IF_key.text != string.Empty) {
            bool alreadyHas = false;
            if (MainEditor.itemCreatePanel.SubjectParamsList.Count > 0) {
                foreach (GameObject obj in MainEditor.itemCreatePanel.SubjectParamsList) {
                    // Every listed row is checked, including this one if it is listed, so entering
                    // a key this row already holds also counts as a duplicate.
                    if (IF_key.text != string.Empty && IF_key.text == obj.GetComponent<ItemSubject_CreatePanel>().param.key) {
                        alreadyHas = true;
                    }
                }
            }
            if (!alreadyHas) {
                param.key = IF_key.text;
            } else {
                // A duplicate clears the field but leaves param.key unchanged.
                IF_key.text = string.Empty;
            }
        }
    }

    public void IF_ValueChanged()
    {
        param.value = IF_value.text;
    }

    public void btn_Delete()
    {
        MainEditor.itemCreatePanel.SubjectParamsList.Remove(this.gameObject);
        Destroy(this.gameObject);
    }
}
