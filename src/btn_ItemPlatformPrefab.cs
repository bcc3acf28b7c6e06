/*
 * Delete handler for a platform item button; it removes the type, its placed copies and the
 * button, then saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class btn_ItemPlatformPrefab : MonoBehaviour {

    public Text name;
    public Image image;

    public void btn_Delete()
    {
        MainEditor.currentItemset.itemset.Remove(this.GetComponent<Item>());
        // The loop runs over a copy because itemsCreated shrinks inside it.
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
