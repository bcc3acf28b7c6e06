using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the project's items as buttons and the list of item types in the create panel.
/// </summary>
public class Itemset_Bar : MonoBehaviour {

    public GameObject parentOfItems;

    public GameObject itemPlatformPrefab;
    public GameObject itemSubjectPrefab;
    public GameObject itemDecorationPrefab;

    public GameObject createPanel;
    public GameObject itemSubjectPanel;
    public GameObject buttonItemTypePrefab;
    public GameObject parentOfTypesItems;

    public GameObject[] itemOnBar;

    public Transform ItemMap;

    public void AddItem(Item inputItem)
    {
        // If itemType matches none of the three branches, objItem stays null and Instantiate
        // fails.
        GameObject objItem = null;

        if (inputItem.itemType == MapItems.Types.Platform) { objItem = itemPlatformPrefab; }
        else if (inputItem.itemType == MapItems.Types.Subject) { objItem = itemSubjectPrefab; }
        else if (inputItem.itemType == MapItems.Types.Decoration) { objItem = itemDecorationPrefab; }
        
        GameObject newPlatform = Instantiate(objItem, Vector3.zero, Quaternion.identity);
        newPlatform.transform.parent = parentOfItems.transform;

        newPlatform.GetComponent<Item>().itemName = inputItem.itemName;
        newPlatform.GetComponent<Item>().itemType = inputItem.itemType;
        newPlatform.GetComponent<Item>().itemImgSource = inputItem.itemImgSource;


        if(inputItem.itemType == MapItems.Types.Subject)
        {
            newPlatform.GetComponent<Item>().itemSubject = inputItem.itemSubject;
        }

        if (inputItem.itemSprite != null)
        {
            newPlatform.GetComponent<Item>().itemSprite = inputItem.itemSprite;
        }
        else
        {
            // Reached only when no sprite is cached; the texture is read from ItemsetURL plus the
            // relative source once the load has finished, and is cached on the input item so
            // later calls skip the read.
            WWW www = new WWW("file:///" + MainEditor.currentProject.ItemsetURL + inputItem.itemImgSource);
            while (!www.isDone) { }
            inputItem.itemSprite = www.texture;
            newPlatform.GetComponent<Item>().itemSprite = inputItem.itemSprite;
            www.Dispose();
        }
        
        // Pixels per unit equals the texture width, so the sprite is one world unit wide; for
        // example a 64 by 32 texture gives a 1 by 0.5 sprite.
        Sprite sprite = Sprite.Create(inputItem.itemSprite, new Rect(0.0f, 0.0f, inputItem.itemSprite.width, inputItem.itemSprite.height), new Vector2(0.5f, 0.5f), inputItem.itemSprite.width);

        if (inputItem.itemType == MapItems.Types.Platform)
        {
            newPlatform.GetComponent<btn_ItemPlatformPrefab>().image.sprite = sprite;
            newPlatform.GetComponent<btn_ItemPlatformPrefab>().name.text = inputItem.itemName;
        }
        else if (inputItem.itemType == MapItems.Types.Subject)
        {
            newPlatform.GetComponent<btn_ItemSubjectPrefab>().image.sprite = sprite;
            newPlatform.GetComponent<btn_ItemSubjectPrefab>().name.text = inputItem.itemName;
        }
        else if (inputItem.itemType == MapItems.Types.Decoration)
        {
            newPlatform.GetComponent<btn_ItemDecorationPrefab>().image.sprite = sprite;
            newPlatform.GetComponent<btn_ItemDecorationPrefab>().name.text = inputItem.itemName;
        }

        // Reset after reparenting, since the parent's scale can change the new button's local
        // scale.
        newPlatform.transform.localScale = new Vector3(1, 1, 1);

        // The lambda captures this button, so each click selects its own item.
        newPlatform.GetComponent<Button>().onClick.AddListener(() => { MainEditor.mainCursor.SelectItem(newPlatform); });

        MainEditor.currentItemset.itemset.Add(newPlatform.GetComponent<Item>());

        // Every added item saves the whole item set to disk.
        MainEditor.currentItemset.SaveItemset();
    }

    public void btn_NewItem()
    {
        if (MainEditor.currentProject != null)
        {
            createPanel.SetActive(true);
            LoadItemTypesList();
        }
    }

    public void UncheckAllTypeButton()
    {
        foreach(GameObject g in itemOnBar)
        {
            g.GetComponent<typeItemButtonChecking>().unselect();
        }
    }

    public void ClearItemTypesList()
    {
        try
        {
            foreach (GameObject i in itemOnBar)
            {   
                Destroy(i);
            }
        }
        catch
        {
        }
    }

    public void LoadItemTypesList()
    {
        if (transform.childCount > 0)
        {
            ClearItemTypesList();
        }

        // One button per entry of MapItems.Names, and the index i is cast to MapItems.Types, so
        // the order of Names must match the order of the enum.
        itemOnBar = new GameObject[MapItems.Names.Length];

        for (int i = 0; i <= MapItems.Names.Length - 1; i++)
        {
            GameObject newItem = Instantiate(buttonItemTypePrefab);
            newItem.transform.parent = parentOfTypesItems.transform;
            newItem.transform.localScale = new Vector3(1, 1, 1);

            newItem.GetComponent<typeItemButtonChecking>().typeName.text = MapItems.Names[i];

            newItem.GetComponent<typeItemButtonChecking>().type = (MapItems.Types)i;

            itemOnBar[i] = newItem;

            // Marks the type already chosen in the create panel so the selection shows again when
            // the panel reopens.
            if (newItem.GetComponent<typeItemButtonChecking>().type == MainEditor.itemCreatePanel.itemType)
            {
                newItem.GetComponent<typeItemButtonChecking>().selectItem();
            }
        }
    }

    public void ItemSubjectPanel_ShowHide()
    {
        if (itemSubjectPanel.active)
        {
            itemSubjectPanel.SetActive(false);
        }
        else
        {
            itemSubjectPanel.SetActive(true);
        }
    }

    private void Awake()
    {
        // Registers this bar so other scripts reach it through MainEditor.itemBar.
        MainEditor.itemBar = this;
    }

}
