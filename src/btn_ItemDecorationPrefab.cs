/*
 * Deletes one item type: removes its Item from the itemset, destroys every placed item with the
 * same name, saves the itemset and destroys the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class btn_ItemDecorationPrefab : MonoBehaviour {

    public Text name;
    public Image image;

    public void btn_Delete()
    {
        MainEditor.currentItemset.itemset.Remove(this.GetComponent<Item>());
        new System.Collections.Generic.List<GameObject>(MainEditor.itemsCreated).ForEach((GameObject obj) => {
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
