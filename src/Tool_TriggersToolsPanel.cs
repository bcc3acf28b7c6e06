/*
 * Switches the trigger layer's editing tool among Hand, Brush, Move and Eraser. Unlike the tile
 * and item panels, its buttons switch without checking that anything is loaded. SelectTool records
 * the tool and shows only its highlight, and each button then sets the shared editor cursor. Brush
 * builds its cursor from currentTrigger's texture. While the trigger layer is current, Update
 * holds Hand while Space is down and restores the remembered tool on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_TriggersToolsPanel : MonoBehaviour {

    /// <summary>
    /// Trigger used for the Brush cursor; while it is null, Brush is still selected but the cursor
    /// keeps its previous sprite.
    /// </summary>
    public Trigger currentTrigger;
    public triggerToolName currentTool;
    public GameObject selectedHand;
    public GameObject selectedBrush;
    public GameObject selectedMove;
    public GameObject selectedEraser;

    public Sprite moveSprite;
    public Sprite handSprite;

    /// <summary>
    /// Tool to restore when Space is released.
    /// </summary>
    triggerToolName tempTool;

    public void SelectTool(triggerToolName tool)
    {
        currentTool = tool;
        switch (tool)
        {
            case triggerToolName.Hand:
                {
                    selectedHand.SetActive(true);
                    selectedBrush.SetActive(false);
                    selectedMove.SetActive(false);
                    selectedEraser.SetActive(false);
                }
                break;
            case triggerToolName.Brush:
                {
                    selectedHand.SetActive(false);
                    selectedBrush.SetActive(true);
                    selectedMove.SetActive(false);
                    selectedEraser.SetActive(false);
                }
                break;
            case triggerToolName.Move:
                {
                    selectedHand.SetActive(false);
                    selectedBrush.SetActive(false);
                    selectedMove.SetActive(true);
                    selectedEraser.SetActive(false);
                }
                break;
            case triggerToolName.Eraser:
                {
                    selectedHand.SetActive(false);
                    selectedBrush.SetActive(false);
                    selectedMove.SetActive(false);
                    selectedEraser.SetActive(true);
                }
                break;
        }
    }

    public void btn_Hand()
    {
        SelectTool(triggerToolName.Hand);
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = handSprite;
    }
    public void btn_Brush()
    {
        SelectTool(triggerToolName.Brush);

        if (currentTrigger != null)
        {
            // Setting pixels-per-unit to the texture width makes the sprite one world unit wide at
            // any size, e.g. a 64-pixel texture gives 1 unit, and the pivot sits at the centre.
            MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = Sprite.Create(currentTrigger.texture, new Rect(0, 0, currentTrigger.texture.width, currentTrigger.texture.height), new Vector2(0.5f, 0.5f), currentTrigger.texture.width);
        }
    }

    public void btn_Move()
    {
        SelectTool(triggerToolName.Move);
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;
    }

    public void btn_Eraser()
    {
        SelectTool(triggerToolName.Eraser);
        // Eraser uses the same cursor sprite as Move.
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;
    }


    //Выбор инструментов при нажатии СТРОИТЕЛЬНЫХ КЛАВИШ
    void Update()
    {
        if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger)
        {
            // Space pressed with Hand already chosen keeps Hand on release.
            if (Input.GetKeyDown(KeyCode.Space) && currentTool == triggerToolName.Hand)
            {
                tempTool = currentTool;
            }
            // Only the first held frame saves the tool, since after it the tool is already Hand,
            // so release returns to the tool chosen before Space.
            if (Input.GetKey(KeyCode.Space))
            {
                if (currentTool != triggerToolName.Hand)
                {
                    tempTool = currentTool;
                    SelectTool(triggerToolName.Hand);
                }
            }

            if (Input.GetKeyUp(KeyCode.Space))
            {
                if (currentTool == triggerToolName.Hand)
                {
                    SelectTool(tempTool);
                }
            }
        }
    }


    /// <summary>
    /// Registers the panel in MainEditor so other editor code can reach it.
    /// </summary>
    void Awake()
    {
        MainEditor.toolTriggersToolsPanel = this;
    }
}
