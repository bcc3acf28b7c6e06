/*
 * Routes the editor's mouse and keyboard input each frame to the active layer's current tool.
 * Update first runs CameraMouseControl, which reads MainEditor.CurrentLayer and that layer's tool
 * panel and calls the matching action on MainEditor.mainCursor. It then runs HotKeys, which
 * handles map reset, saving and tool-switching shortcuts through the same tool panels. Awake
 * stores this component and its Camera in static MainEditor fields, and other classes reach them
 * through those fields. Tool state lives in the panels, not here, so this class only reads it and
 * forwards clicks.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    /// <summary>
    /// Ctrl+R moves this back to x = 0, y = 0 together with the item, character and trigger
    /// parents, keeping each z.
    /// </summary>
    public GameObject Map;
    public GameObject ZoomBox;
    public GameObject FakeTile;

// ------------------------------------------------
    private void CameraMouseControl()
    {

        // Each of the four layers maps to its own tool enum and panel, and a layer not listed here
        // does nothing. Brush and eraser act only while the left button is held, so a drag paints
        // or erases on every frame it passes over. Hand and Move are called every frame with no
        // button check.
        if (MainEditor.CurrentLayer == MainEditor.Layers.Tile)
        {
            switch (MainEditor.toolToolsPanel.currentTool)
            {
                case ToolName.Brush:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.Draw(ToolName.Brush);
                    }
                    break;
                case ToolName.Eraser:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.Draw(ToolName.Eraser);
                    }
                    break;
                case ToolName.Hand:
                    MainEditor.mainCursor.HandTouched();
                    break;
            }
        }
        else if (MainEditor.CurrentLayer == MainEditor.Layers.Item)
        {
            switch (MainEditor.toolItemsToolsPanel.currentTool)
            {
                case itemsToolName.Brush:
                    if (Input.GetMouseButton(0))
                    {
                        // The item, character and trigger brushes all pass the tile enum's Brush
                        // value to Draw, while their erasers call separate layer-specific methods.
                        MainEditor.mainCursor.Draw(ToolName.Brush);
                    }
                    break;
                case itemsToolName.Eraser:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.itemEraser();
                    }
                    break;
                case itemsToolName.Hand:
                    MainEditor.mainCursor.HandTouched();
                    break;
                case itemsToolName.Move:
                    // The tile layer has no Move case, so only items, characters and triggers can
                    // be moved.
                    MainEditor.mainCursor.Move();
                    break;
            }
        }
        else if (MainEditor.CurrentLayer == MainEditor.Layers.Character)
        {
            switch (MainEditor.characterToolsPanel.currentTool)
            {
                case characterToolName.Brush:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.Draw(ToolName.Brush);
                    }
                    break;
                case characterToolName.Eraser:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.characterEraser();
                    }
                    break;
                case characterToolName.Hand:
                    MainEditor.mainCursor.HandTouched();
                    break;
                case characterToolName.Move:
                    MainEditor.mainCursor.Move();
                    break;
            }
        }
        else if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger)
        {
            switch (MainEditor.toolTriggersToolsPanel.currentTool)
            {
                case triggerToolName.Brush:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.Draw(ToolName.Brush);
                    }
                    break;
                case triggerToolName.Eraser:
                    if (Input.GetMouseButton(0))
                    {
                        MainEditor.mainCursor.triggerEraser();
                    }
                    break;
                case triggerToolName.Hand:
                    MainEditor.mainCursor.HandTouched();
                    break;
                case triggerToolName.Move:
                    MainEditor.mainCursor.Move();
                    break;
            }
        }
    }


// ------------------------------------------------

    public void HotKeys()
    {
       // GetKey is true on every held frame, so these shortcuts repeat for as long as the keys
       // stay down; saving takes one press of S.
       if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.R))
        {
            // Only x and y are zeroed, and keeping z leaves each layer's depth unchanged. The map
            // and the three object parents are reset together, so placed objects keep their offset
            // relative to the map.
            Map.transform.position = new Vector3(0, 0, Map.transform.position.z);

            MainEditor.mainCursor.parentItems.position = new Vector3(0, 0, MainEditor.mainCursor.parentItems.position.z);
            MainEditor.mainCursor.parentCharacters.position = new Vector3(0, 0, MainEditor.mainCursor.parentCharacters.position.z);
            MainEditor.mainCursor.parentTriggers.position = new Vector3(0, 0, MainEditor.mainCursor.parentTriggers.position.z);

           MainEditor.progressBar.ShowMessage("Карта поставлена на начальную позицию!");
        }

        // GetKeyDown fires only on the frame S goes down, so holding the keys saves once; with no
        // open project the shortcut is ignored.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.S) && MainEditor.currentProject != null)
        {
            MainEditor.currentProject.SaveProject();
            MainEditor.progressBar.ShowMessage("Проект сохранен!");
        }

        // ===================================

        if (MainEditor.CurrentLayer == MainEditor.Layers.Tile)
        {
            // The else-if chain picks one tool per frame when several letters are held with Ctrl:
            // B wins over H, and H wins over E.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.B))
            {
                MainEditor.toolToolsPanel.btn_Brush_Click();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H))
            {
                MainEditor.toolToolsPanel.btn_Hand_Click();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.E))
            {
                MainEditor.toolToolsPanel.btn_Eraser_Click();
            }
        }
        // The item layer adds Ctrl+M for Move, checked last, after E.
        if (MainEditor.CurrentLayer == MainEditor.Layers.Item)
        {
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.B))
            {
                MainEditor.toolItemsToolsPanel.btn_Brush_Click();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H))
            {
                MainEditor.toolItemsToolsPanel.btn_Hand_Click();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.E))
            {
                MainEditor.toolItemsToolsPanel.btn_Eraser_Click();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.M))
            {
                MainEditor.toolItemsToolsPanel.btn_Move_Click();
            }
        }
        if (MainEditor.CurrentLayer == MainEditor.Layers.Character)
        {
            // Here M is checked before E, so holding both selects Move, unlike on the item layer.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.B))
            {
                MainEditor.characterToolsPanel.btn_Brush();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H))
            {
                MainEditor.characterToolsPanel.btn_Hand();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.M))
            {
                MainEditor.characterToolsPanel.btn_Move();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.E))
            {
                MainEditor.characterToolsPanel.btn_Eraser();
            }
        }
        if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger)
        {
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.B))
            {
                MainEditor.toolTriggersToolsPanel.btn_Brush();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H))
            {
                MainEditor.toolTriggersToolsPanel.btn_Hand();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.M))
            {
                MainEditor.toolTriggersToolsPanel.btn_Move();
            }
            else if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.E))
            {
                MainEditor.toolTriggersToolsPanel.btn_Eraser();
            }
        }
    }

    // Update is called once per frame
    void Update () {
        // Mouse input runs before shortcuts, so a tool changed by a hotkey is first used by the
        // mouse on the next frame.
        CameraMouseControl();
        HotKeys();
	}



    private void Awake()
    {
        // GetComponent<Camera> returns null when this object has no Camera, which leaves
        // mainCamera null.
        MainEditor.cameraController = this;
        MainEditor.mainCamera = this.GetComponent<Camera>();
    }
}
