/*
 * Switches the tile layer's editing tool among Hand, Brush and Eraser. Each button handler checks
 * that tiles are loaded where its tool needs them, calls SelectToolInToolsPanel to record the tool
 * and show only its highlight, and then sets the shared editor cursor sprite. While the tile layer
 * is current, Update holds Hand as long as Space is down and restores the remembered tool on
 * release.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_ToolsPanel : MonoBehaviour
{

    public Tile eraserTile;
    public Sprite handSprite; //Иконка руки (нажатие указателем)

    public ToolName currentTool; //Выбранный сейчас инструмент

    public GameObject selectedHandBackground;
    public GameObject selectedBrushBackground;
    public GameObject selectedEraserBackground;

    /// <summary>
    /// Tool to restore when Space is released.
    /// </summary>
    ToolName tempTool;

    /*Methods*/
    //Выбрать инструмент
    public void SelectToolInToolsPanel(ToolName tool)
    {
        currentTool = tool;
        switch (tool)
        {
            case ToolName.Hand:
                {
                    selectedHandBackground.SetActive(true);
                    selectedBrushBackground.SetActive(false);
                    selectedEraserBackground.SetActive(false);
                }
                break;
            case ToolName.Brush:
                {
                    selectedHandBackground.SetActive(false);
                    selectedBrushBackground.SetActive(true);
                    selectedEraserBackground.SetActive(false);
                }
                break;
            case ToolName.Eraser:
                {
                    selectedHandBackground.SetActive(false);
                    selectedBrushBackground.SetActive(false);
                    selectedEraserBackground.SetActive(true);
                }
                break;
        }
    }

    public void btn_Hand_Click()
    {
        SelectToolInToolsPanel(ToolName.Hand);
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = handSprite;
    }
    public void btn_Brush_Click()
    {
        // Brush needs loaded tiles and a chosen brush, and its cursor shows that brush's tile
        // image.
        if (MainEditor.tilesetTypesTilesLoaded.Count > 0)
        {
            if (MainEditor.toolCurrentBrush.currentBrush != null)
            {
                SelectToolInToolsPanel(ToolName.Brush);
                MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = MainEditor.toolCurrentBrush.currentBrush.TileImg;
            }
        }
    }
    public void btn_Eraser_Click()
    {
        // Eraser needs loaded tiles; its cursor shows the image of the camera controller's
        // FakeTile, so FakeTile must carry a Tile component.
        if (MainEditor.tilesetTypesTilesLoaded.Count > 0)
        {
            SelectToolInToolsPanel(ToolName.Eraser);
            MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = MainEditor.cameraController.FakeTile.GetComponent<Tile>().TileImg;
        }
    }

    //Выбор инструментов при нажатии СТРОИТЕЛЬНЫХ КЛАВИШ
    void Update()
    {
        if (MainEditor.CurrentLayer == MainEditor.Layers.Tile)
        {
            // Space pressed with Hand already chosen keeps Hand on release.
            if (Input.GetKeyDown(KeyCode.Space) && currentTool == ToolName.Hand)
            {
                tempTool = currentTool;
            }
            // Only the first held frame saves the tool, because after it the tool is Hand. For
            // example, Eraser with Space held becomes Hand, and on release it returns to Eraser.
            if (Input.GetKey(KeyCode.Space))
            {
                if (currentTool != ToolName.Hand)
                {
                    tempTool = currentTool;
                    SelectToolInToolsPanel(ToolName.Hand);
                }
            }

            if (Input.GetKeyUp(KeyCode.Space))
            {
                if (currentTool == ToolName.Hand)
                {
                    // The tool and highlight are restored, but the cursor sprite keeps whatever it
                    // showed.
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
        MainEditor.toolToolsPanel = this;
    }
}
