/*
 * Item button for a subject. Settings calls ItemSubjectPanel_ShowHide and loads this item into the
 * subject panel, and Delete removes the type and all its placed copies before saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class btn_ItemSubjectPrefab : MonoBehaviour {

    public Text name;
    public Image image;

    public void btn_Settings()
    {
        MainEditor.itemBar.ItemSubjectPanel_ShowHide();

        // selectedSubject is set before LoadData is called.
        MainEditor.itemSubjectPanel.selectedSubject = this.gameObject;
        MainEditor.itemSubjectPanel.LoadData();
    }

    public void btn_Delete()
    {
        MainEditor.currentItemset.itemset.Remove(this.GetComponent<Item>());
        new System.Collections.Generic.List<GameObject>(MainEditor.itemsCreated).ForEach((GameObject obj) => {
            // Placed items are matched by itemName against this button's label text.
            if (obj.GetComponent<Item>().itemName == name.text)
            {
                Destroy(obj);
                MainEditor.itemsCreated.Remove(obj);
            }
        });
        MainEditor.currentItemset.SaveItemset();

        Destroy(this.gameObject);
    }

}
