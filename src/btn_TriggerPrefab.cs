using UnityEngine;
using UnityEngine.UI;

public class btn_TriggerPrefab : MonoBehaviour {

    public Text Name;
    public Image image;

    public GameObject selected;

    public void Select()
    {
        if (MainEditor.triggersetBar.selectedTrigger != null)
        {
            MainEditor.triggersetBar.selectedTrigger.gameObject.GetComponent<btn_TriggerPrefab>().selected.SetActive(false);
        }

        selected.SetActive(true);
    }

    public void btn_Delete()
    {
        // Removed from both the button list and the current triggerset, though nothing here saves
        // the set.
        MainEditor.triggersetBar.loadedTriggers.Remove(this.gameObject);

        // Del from list: the set is rebuilt from the buttons, since after a load it holds other
        // Trigger objects than theirs.
        MainEditor.currentTriggerset.triggers.Clear();
        MainEditor.triggersetBar.loadedTriggers.ForEach((GameObject obj) => {
            MainEditor.currentTriggerset.triggers.Add(obj.GetComponent<Trigger>());
        });

        // Deleting the active trigger drops back to the Hand tool.
        if (MainEditor.triggersetBar.selectedTrigger == this.gameObject)
        {
            MainEditor.toolTriggersToolsPanel.btn_Hand();
        }

        Destroy(this.gameObject);

    }

}
