/*
 * Switches the item layer's editing tool among Hand, Brush, Move and Eraser. Each button handler
 * first checks that its tool has something to work on. It then calls SelectToolInToolsPanel, which
 * records the tool and shows only that tool's highlight, and sets the shared editor cursor sprite.
 * While the item layer is current, Update selects Hand for as long as Space is held and brings the
 * earlier tool back on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_ItemsToolsPanel : MonoBehaviour
{
    public Tile eraserTile;
    public Sprite handSprite; //Иконка руки (нажатие указателем)
    public Sprite moveSprite;

    public itemsToolName currentTool; //Выбранный сейчас инструмент

    public GameObject selectedHandBackground;
    public GameObject selectedBrushBackground;
    public GameObject selectedMoveBackground;
    public GameObject selectedEraserBackground;

    /// <summary>
    /// Tool to return to when Space is released.
    /// </summary>
    itemsToolName tempTool;

    /*Methods*/
    //Выбрать инструмент
    public void SelectToolInToolsPanel(itemsToolName tool)
    {
        currentTool = tool;
        switch (tool)
        {
            case itemsToolName.Hand:
                {
                    
                    // Any exception from closing the item parameters panel is swallowed, so
                    // switching to Hand still updates the highlights.
                    try
                    {
                        MainEditor.itemParamsPanel.btn_CloseParamsPanel();
                    }
                    catch { }
                    selectedHandBackground.SetActive(true);
                    selectedBrushBackground.SetActive(false);
                    selectedMoveBackground.SetActive(false);
                    selectedEraserBackground.SetActive(false);
                }
                break;
            case itemsToolName.Brush:
                {
                    
                    selectedHandBackground.SetActive(false);
                    selectedBrushBackground.SetActive(true);
                    selectedMoveBackground.SetActive(false);
                    selectedEraserBackground.SetActive(false);
                }
                break;
            case itemsToolName.Move:
                {
                    
                    selectedHandBackground.SetActive(false);
                    selectedBrushBackground.SetActive(false);
                    selectedMoveBackground.SetActive(true);
                    selectedEraserBackground.SetActive(false);
                }
                break;
            case itemsToolName.Eraser:
                {
                    
                    selectedHandBackground.SetActive(false);
                    selectedBrushBackground.SetActive(false);
                    selectedMoveBackground.SetActive(false);
                    selectedEraserBackground.SetActive(true);
                }
                break;
        }
    }

    public void btn_Hand_Click()
    {
        SelectToolInToolsPanel(itemsToolName.Hand);
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = handSprite;
    }
    public void btn_Brush_Click()
    {
        // Brush needs a non-empty itemset, and its cursor shows the selected item's sprite, so
        // toolCurrentItem.currentItem must carry an Item component.
        if (MainEditor.currentItemset.itemset.Count > 0)
        {
            SelectToolInToolsPanel(itemsToolName.Brush);
            MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().GetSprite(MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSprite);
        }
    }

    
    public void btn_Move_Click()
    {
        // Move is offered only once itemsCreated holds at least one entry.
        if (MainEditor.itemsCreated.Count > 0)
        {
            SelectToolInToolsPanel(itemsToolName.Move);
            MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;
        }
    }

    public void btn_Eraser_Click()
    {
        if (MainEditor.currentItemset.itemset.Count > 0)
        {
            SelectToolInToolsPanel(itemsToolName.Eraser);
            // Eraser uses the same cursor sprite as Move.
            MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;
        }
    }

//Выбор инструментов при нажатии СТРОИТЕЛЬНЫХ КЛАВИШ
    void Update()
    {
        if (MainEditor.CurrentLayer == MainEditor.Layers.Item)
        {
            // Space pressed with Hand already selected remembers Hand.
            if (Input.GetKeyDown(KeyCode.Space) && currentTool == itemsToolName.Hand)
            {
                tempTool = currentTool;
            }
            // This runs on every frame Space is held, but after the first switch the tool is Hand,
            // so tempTool keeps the earlier tool. For example, with Brush chosen, Space down shows
            // Hand and Space up restores Brush.
            if (Input.GetKey(KeyCode.Space))
            {
                if (currentTool != itemsToolName.Hand)
                {
                    tempTool = currentTool;
                    SelectToolInToolsPanel(itemsToolName.Hand);
                }
            }

            // On release the remembered tool comes back.
            if (Input.GetKeyUp(KeyCode.Space))
            {
                if (currentTool == itemsToolName.Hand)
                {
                    // Only the tool and its highlight come back; Space switching never changes the
                    // cursor sprite.
                    SelectToolInToolsPanel(tempTool);
                }
            }
        }
    }

    /// <summary>
    /// Registers the panel in MainEditor so other editor code can reach it.
    /// </summary>
    void Awake()
    {
        //Запись в MS
        MainEditor.toolItemsToolsPanel = this;
    }
}
