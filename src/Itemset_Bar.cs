/*
 * Turns Item data into clickable buttons on the item bar and drives the panel for creating new
 * items. AddItem picks a prefab by item type and copies the item's fields onto the new button. It
 * loads the image texture from the project when none is cached and builds a sprite. It then wires
 * the click to the cursor's SelectItem, adds the button's Item to the current itemset and saves
 * it. LoadItemTypesList fills the create panel with one toggle button per entry of MapItems.Names.
 * Awake registers the component as MainEditor.itemBar, the reference OpenItemset uses to reach
 * AddItem.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        // If itemType matches none of the three branches, itemPrefab stays null and Instantiate
        // fails.
        GameObject itemPrefab = null;

        if (inputItem.itemType == MapItems.Types.Platform) { itemPrefab = itemPlatformPrefab; }
        else if (inputItem.itemType == MapItems.Types.Subject) { itemPrefab = itemSubjectPrefab; }
        else if (inputItem.itemType == MapItems.Types.Decoration) { itemPrefab = itemDecorationPrefab; }
        
        GameObject newButton = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
        // Setting transform.parent keeps the world scale, so the local scale is reset to 1 further
        // down once the button sits under parentOfItems.
        newButton.transform.parent = parentOfItems.transform;

        newButton.GetComponent<Item>().itemName = inputItem.itemName;
        newButton.GetComponent<Item>().itemType = inputItem.itemType;
        newButton.GetComponent<Item>().itemImgSource = inputItem.itemImgSource;


        if(inputItem.itemType == MapItems.Types.Subject)
        {
            newButton.GetComponent<Item>().itemSubject = inputItem.itemSubject;
        }

        if (inputItem.itemSprite != null)
        {
            newButton.GetComponent<Item>().itemSprite = inputItem.itemSprite;
        }
        else
        {
            // Reached only when no sprite is cached; the texture is read from ItemsetURL plus the
            // relative source once the load has finished, and is cached on the input item so
            // later calls skip the read.
            WWW www = new WWW("file:///" + MainEditor.currentProject.ItemsetURL + inputItem.itemImgSource);
            // Spins until the file read finishes, holding up the frame for that time.
            while (!www.isDone) { }
            inputItem.itemSprite = www.texture;
            newButton.GetComponent<Item>().itemSprite = inputItem.itemSprite;
            www.Dispose();
        }
        
        // Pixels per unit equal the texture width, so the sprite is one unit wide whatever its
        // size: a 64 by 32 texture gives a 1 by 0.5 unit sprite, pivoted at its centre.
        Sprite sprite = Sprite.Create(inputItem.itemSprite, new Rect(0.0f, 0.0f, inputItem.itemSprite.width, inputItem.itemSprite.height), new Vector2(0.5f, 0.5f), inputItem.itemSprite.width);

        if (inputItem.itemType == MapItems.Types.Platform)
        {
            newButton.GetComponent<btn_ItemPlatformPrefab>().image.sprite = sprite;
            newButton.GetComponent<btn_ItemPlatformPrefab>().name.text = inputItem.itemName;
        }
        else if (inputItem.itemType == MapItems.Types.Subject)
        {
            newButton.GetComponent<btn_ItemSubjectPrefab>().image.sprite = sprite;
            newButton.GetComponent<btn_ItemSubjectPrefab>().name.text = inputItem.itemName;
        }
        else if (inputItem.itemType == MapItems.Types.Decoration)
        {
            newButton.GetComponent<btn_ItemDecorationPrefab>().image.sprite = sprite;
            newButton.GetComponent<btn_ItemDecorationPrefab>().name.text = inputItem.itemName;
        }

        newButton.transform.localScale = new Vector3(1, 1, 1);

        // The lambda captures this button, so each click selects the button it was added to.
        newButton.GetComponent<Button>().onClick.AddListener(() => { MainEditor.mainCursor.SelectItem(newButton); });

        // Every call appends and then rewrites itemset.txt, including each call made while
        // OpenItemset loads the file.
        MainEditor.currentItemset.itemset.Add(newButton.GetComponent<Item>());

        MainEditor.currentItemset.SaveItemset();
    }

    public void btn_NewItem()
    {
        // Without an open project the panel stays closed.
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
            // itemOnBar must already be filled by LoadItemTypesList, and every entry needs a
            // typeItemButtonChecking component.
            g.GetComponent<typeItemButtonChecking>().unselect();
        }
    }

    public void ClearItemTypesList()
    {
        try
        {
            // On the first call itemOnBar is still null and the foreach throws; the empty catch
            // lets the rebuild go on.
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

        itemOnBar = new GameObject[MapItems.Names.Length];

        // The index is cast to MapItems.Types, so Names must list the types in enum order:
        // Names[0] labels the button for type value 0.
        for (int i = 0; i <= MapItems.Names.Length - 1; i++)
        {
            GameObject typeButton = Instantiate(buttonItemTypePrefab);
            typeButton.transform.parent = parentOfTypesItems.transform;
            typeButton.transform.localScale = new Vector3(1, 1, 1);

            typeButton.GetComponent<typeItemButtonChecking>().typeName.text = MapItems.Names[i];

            typeButton.GetComponent<typeItemButtonChecking>().type = (MapItems.Types)i;

            itemOnBar[i] = typeButton;

            // The button for the type already set on the create panel starts selected.
            if (typeButton.GetComponent<typeItemButtonChecking>().type == MainEditor.itemCreatePanel.itemType)
            {
                typeButton.GetComponent<typeItemButtonChecking>().selectItem();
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
        MainEditor.itemBar = this;
    }

}
