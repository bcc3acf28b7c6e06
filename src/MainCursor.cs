/*
 * Turns a sprite that follows the mouse into the map editor's cursor, and applies the current tool
 * to whichever layer MainEditor.CurrentLayer names: painting and erasing tiles, and placing,
 * dragging and deleting items, characters and triggers. The Select methods store the chosen brush,
 * item, character or trigger in MainEditor's panels and copy its image onto the cursor sprite.
 * Draw, Move, the three eraser methods and HandTouched then cast a ray from the mouse and act on
 * what it hits. Panning and zooming share one technique: the map and the object roots are parented
 * to one transform, that transform is moved or scaled, and they are unparented again. Update runs
 * keyboard zoom and moves the cursor to the mouse each frame, and Awake registers the component as
 * MainEditor.mainCursor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainCursor : MonoBehaviour
{
    /// <summary>
    /// 1024 is the mask 1 &lt;&lt; 10, so only colliders on layer 10 are tested where this mask is
    /// passed (the tile branch of Draw and itemEraser); because the field is public and serialized,
    /// a value set in the Inspector replaces this default.
    /// </summary>
    public LayerMask currentLayer = 1024;

    /// <summary>
    /// Steps of one mouse-wheel zoom in Scrolling. The first nonzero wheel input moves Wait to
    /// Begin. Begin parents the map and roots to ZoomBox and moves on to Drag. Drag scales ZoomBox
    /// until a frame reads zero wheel input, then End unparents everything and returns to Wait.
    /// </summary>
    private enum ScrollStates
    {
        ScrollWait,
        ScrollBegin,
        ScrollDrag,
        ScrollEnd
    }
    /// <summary>
    /// Kept between frames, so one zoom gesture spans several Scrolling calls.
    /// </summary>
    private ScrollStates ScrollState = ScrollStates.ScrollWait;

    /// <summary>
    /// Shows the number of the brush tile chosen in SelectBrush.
    /// </summary>
    public Text currentTileNumText;

    /// <summary>
    /// Icons for the tileset bar's collider image, picked in SelectBrush for the collider types
    /// nocollider, left, right, box and top, in that order.
    /// </summary>
    public Sprite ColliderTypeZero, ColliderTypeOne, ColliderTypeTwo, ColliderTypeThree, ColliderTypeFour;

    public Sprite selectedCreatedCurrentTiles;

    /// <summary>
    /// Set and cleared by isMouseOnGamePanel_Enter and _Exit; Draw, itemEraser and Scrolling do
    /// nothing while it is false.
    /// </summary>
    public bool isMouseEnterOnGamePanel = false;
    /// <summary>
    /// Set by GamePanelMouseClick and isMouseOnGamePanel_Down, and cleared only in HandTouched on
    /// mouse release; it gates panning and the character and trigger erasers.
    /// </summary>
    public bool isMouseDownOnGamePanel = false;

    /// <summary>
    /// Zoom direction for KeysScrolling, +1 for the plus key and -1 for minus, set just before each
    /// use.
    /// </summary>
    private float axis;
    /// <summary>
    /// Offset in world units between the mouse now and the point where the pan started.
    /// </summary>
    private Vector3 move = Vector3.zero;
    /// <summary>
    /// Start values of a pan. Each frame the map and item root are placed at start position +
    /// offset rather than nudged, so small per-frame errors cannot build up; startPos is zeroed
    /// again on release.
    /// </summary>
    private Vector3 startPos = Vector3.zero;
    private Vector3 startMapPos = Vector3.zero;
    private Vector3 startItemsPos = Vector3.zero;

    /// <summary>
    /// Roots under which placed objects are created and to which dragged objects return. The pan
    /// and zoom code reparents these roots so that everything under them moves with the map.
    /// </summary>
    public Transform parentItems;
    public Transform parentCharacters;
    public Transform parentTriggers;

    //////////////////////////////////////////////////////////////
    public void SelectTrigger(GameObject selectedTrigger)
    {
        // Makes a trigger the current one: marks its button, stores its Trigger in the trigger
        // tools panel and its GameObject in the trigger bar, puts its texture on the cursor, then
        // selects the brush tool.
        selectedTrigger.GetComponent<btn_TriggerPrefab>().Select();

        MainEditor.toolTriggersToolsPanel.currentTrigger = selectedTrigger.GetComponent<Trigger>();
        MainEditor.triggersetBar.selectedTrigger = selectedTrigger;
        // MainEditor.mainCursor is the instance registered in Awake, so this sets the cursor's own
        // sprite. Pixels-per-unit equals the texture width, so the sprite is always one world unit
        // wide: a 64×32 texture becomes 1×0.5 units.
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = Sprite.Create(selectedTrigger.GetComponent<Trigger>().texture, new Rect(0, 0, selectedTrigger.GetComponent<Trigger>().texture.width, selectedTrigger.GetComponent<Trigger>().texture.height), new Vector2(0.5f, 0.5f), selectedTrigger.GetComponent<Trigger>().texture.width);

        // The brush is chosen only after currentTrigger has been stored, so the brush tool already
        // has a trigger to place.
        MainEditor.toolTriggersToolsPanel.btn_Brush();
    }
    //////////////////////////////////////////////////////////////
    public void SelectCharacter(GameObject selectedCharacter)
    {
        // Same steps as SelectTrigger, for the character tools panel and the character bar.
        selectedCharacter.GetComponent<btn_CharacterPrefab>().Select();

        MainEditor.characterToolsPanel.currentCharacter = selectedCharacter.GetComponent<Character>();
        MainEditor.characterBar.selectedCharacterButton = selectedCharacter;
        // Pixels-per-unit is the texture width here too, giving a one-unit-wide cursor sprite
        // whatever the texture's resolution.
        MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = Sprite.Create(selectedCharacter.GetComponent<Character>().texture, new Rect(0, 0, selectedCharacter.GetComponent<Character>().texture.width, selectedCharacter.GetComponent<Character>().texture.height), new Vector2(0.5f, 0.5f), selectedCharacter.GetComponent<Character>().texture.width);

        MainEditor.characterToolsPanel.btn_Brush();

    }
    //////////////////////////////////////////////////////////////
    public void SelectItem(GameObject selectedItem)
    {
        // Hides the border of the previously selected item, if any, so only one item is
        // highlighted; on the first selection currentItem is null and this step is skipped.
        if (MainEditor.toolCurrentItem.currentItem != null) ////Меняет border
        {
            MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().selectedBorder.SetActive(false);
        }

        selectedItem.GetComponent<Item>().selectedBorder.SetActive(true);
        // The border is made 2 larger than the item's rect in each dimension; a 64×64 item gets a
        // 66×66 border.
        selectedItem.GetComponent<Item>().selectedBorder.GetComponent<RectTransform>().sizeDelta = new Vector2(selectedItem.GetComponent<RectTransform>().sizeDelta.x + 2, selectedItem.GetComponent<RectTransform>().sizeDelta.y + 2);

        // Switches the items tools panel to Brush, so the next click on the map places this item.
        MainEditor.toolItemsToolsPanel.SelectToolInToolsPanel(itemsToolName.Brush);

        MainEditor.toolCurrentItem.currentItem = selectedItem;
        // The cursor shows the sprite that Item.GetSprite builds from the item's itemSprite.
        GetComponent<SpriteRenderer>().sprite = selectedItem.GetComponent<Item>().GetSprite(selectedItem.GetComponent<Item>().itemSprite);
    }
    //////////////////////////////////////////////////////////////
    public void SelectBrush(Tile selectedBrush)
    {
        // Makes a tile the current brush and refreshes everything that shows it: the border
        // highlight, the tool choice, the tile-number label, the collider icon and the
        // slipperiness label. It also writes the brush's properties back into the tileset, saves
        // it, and calls SELECT_Active on every placed tile with the same number.
        if (MainEditor.toolCurrentBrush.currentBrush != null) ////Меняет border
        {
            MainEditor.toolCurrentBrush.currentBrush.selectBorder.SetActive(false);
        }

        selectedBrush.selectBorder.SetActive(true);
        selectedBrush.selectBorder.GetComponent<RectTransform>().sizeDelta = new Vector2(selectedBrush.GetComponent<RectTransform>().sizeDelta.x + 2, selectedBrush.GetComponent<RectTransform>().sizeDelta.y + 2);

        MainEditor.toolToolsPanel.SelectToolInToolsPanel(ToolName.Brush);

        MainEditor.toolCurrentBrush.currentBrush = selectedBrush;
        MainEditor.toolCurrentBrush.setBrushSprite(selectedBrush.TileImg);
        MainEditor.toolCurrentBrush.currentBrush.propSlipperiness = selectedBrush.propSlipperiness;
        MainEditor.toolCurrentBrush.currentBrush.colliderType = selectedBrush.colliderType;


        // Shows the label as "Тайл #" plus the number; TileNum 12 gives "Тайл #12".
        currentTileNumText.text = "Тайл #" + selectedBrush.TileNum;

        // TileNum is used directly as an index into currentTileset.tiles, so it must lie within
        // that list's range, or the indexer throws before anything is saved.
        MainEditor.currentTileset.tiles[selectedBrush.TileNum].colliderType = selectedBrush.colliderType;
        MainEditor.currentTileset.tiles[selectedBrush.TileNum].propSlipperiness = selectedBrush.propSlipperiness;
        // Runs on every brush selection, even when the properties have not changed.
        MainEditor.currentTileset.SaveTileset();


        // The icon is chosen by comparing colliderType with the ColliderTypesCont values; a value
        // that matches none of the five leaves the previous icon in place.
        if (selectedBrush.colliderType == (int)ColliderTypesCont.nocollider)
        {
            MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypeZero;
        }
        else if (selectedBrush.colliderType == (int)ColliderTypesCont.left)
        {
            MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypeOne;
        }
        else if (selectedBrush.colliderType == (int)ColliderTypesCont.right)
        {
            MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypeTwo;
        }
        else if (selectedBrush.colliderType == (int)ColliderTypesCont.box)
        {
            MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypeThree;
        }
        else if (selectedBrush.colliderType == (int)ColliderTypesCont.top)
        {
            MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypeFour;
        }


        // Only the exact string "Slipperiness" counts as slippery. Every other value, including
        // the "NoSlipperiness" written by Draw's eraser, shows the non-slippery label.
        if (selectedBrush.propSlipperiness == "Slipperiness")
        {
            MainEditor.tilesetBar.propSlipperinessText.text = "Скользкий";
        }
        else
        {
            MainEditor.tilesetBar.propSlipperinessText.text = "Нескользкий";
        }

        // Scans every placed tile and calls SELECT_Active on each one whose TileNum matches the
        // brush.
        MainEditor.tilesCreated.ForEach(tile =>
        {
            if (tile.GetComponent<Tile>().TileNum == selectedBrush.TileNum)
            {
                tile.GetComponent<Tile>().SELECT_Active();
            }
        });

        // The cursor shows the brush image, so the user sees what will be painted.
        GetComponent<SpriteRenderer>().sprite = selectedBrush.TileImg;
    }
    //////////////////////////////////////////////////////////////
    public void Move()
    {
        // Drags an existing object on the current layer. On the frame the button goes down over an
        // Item, Character or Trigger, that object is parented to the cursor so it follows the
        // mouse as Update moves the cursor. On the frame the button goes up, the object returns to
        // its root and its new local position is recorded. Each step looks only at the press or
        // release frame, so Move has to be called every frame of the drag.
        RaycastHit hit;
        Ray ray = MainEditor.mainCamera.ScreenPointToRay(Input.mousePosition);

        // No layer mask is passed here, so the nearest collider on any layer is hit. The release
        // branch runs only if that hit still carries the matching component.
        if (Physics.Raycast(ray, out hit))
        {
            Transform transObject = hit.transform;


            //Перемещение предметов
            if (MainEditor.CurrentLayer == MainEditor.Layers.Item)
            {
                if (transObject.GetComponent<Item>() != null)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // Assigning Transform.parent keeps the world position, so the object stays
                        // where it was and keeps its offset from the cursor while dragged.
                        transObject.parent = this.transform;
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        transObject.parent = parentItems;


                        // Item positions are stored as strings of the local position under
                        // parentItems, formatted with the current culture's float format.
                        transObject.GetComponent<Item>().itemPosX = transObject.localPosition.x.ToString();
                        transObject.GetComponent<Item>().itemPosY = transObject.localPosition.y.ToString();

                        // For a platform: if the params panel is hidden, the subject panel is
                        // closed and the params panel and its blocking panel are opened for this
                        // item. If the same item is already open with a parameter selected, the
                        // drop point is written into that parameter.
                        if (transObject.GetComponent<Item>().itemType == MapItems.Types.Platform)
                        {
                            if (!itemParamsPanel.active)
                            {
                                itemSubjectPanel.SetActive(false);
                                itemParamsPanel.SetActive(true);

                                MainEditor.tilesetBar.blockMapPanelItemParamsPanel.SetActive(true);

                                MainEditor.itemParamsPanel.LoadItemParams(transObject.gameObject);
                            }
                            else
                            {
                                if (MainEditor.itemParamsPanel.selectedItem == transObject.gameObject)
                                {
                                    if (MainEditor.itemParamsPanel.selectedParam != null)
                                    {
                                        MainEditor.itemParamsPanel.SetItemPlatformParam(transObject.transform.localPosition.x, transObject.transform.localPosition.y);
                                    }
                                }
                                else if (MainEditor.itemParamsPanel.selectedItem != transObject.gameObject)
                                {
                                    // A different platform was dropped while the panel was open,
                                    // so the panel is closed and loaded again for the new item.
                                    MainEditor.itemParamsPanel.btn_CloseParamsPanel();

                                    itemParamsPanel.SetActive(true);
                                    MainEditor.itemParamsPanel.LoadItemParams(transObject.gameObject);
                                }
                            }
                        }
                        else if (transObject.GetComponent<Item>().itemType == MapItems.Types.Subject)
                        {
                            // A subject toggles its panel: when hidden, it opens with this item's
                            // data. When open, it closes, whichever subject was dropped.
                            if (!itemSubjectPanel.active)
                            {
                                itemSubjectPanel.SetActive(true);

                                MainEditor.tilesetBar.blockMapPanelItemSubjectPanel.SetActive(true);
                                MainEditor.itemSubjectPanel.selectedSubject = transObject.gameObject;
                                MainEditor.itemSubjectPanel.LoadOneItemData();
                            }
                            else
                            {
                                MainEditor.tilesetBar.blockMapPanelItemSubjectPanel.SetActive(false);

                                itemSubjectPanel.SetActive(false);
                            }
                        }
                        else if (transObject.GetComponent<Item>().itemType == MapItems.Types.Decoration)
                        {
                            transObject.GetComponent<Item>().itemPosX = transObject.transform.localPosition.x.ToString();
                            transObject.GetComponent<Item>().itemPosY = transObject.transform.localPosition.y.ToString();
                        }
                    }
                }
            }
            else if (MainEditor.CurrentLayer == MainEditor.Layers.Character)
            {
                // Characters and triggers store posX and posY as floats, unlike the string
                // positions of items.
                if (transObject.GetComponent<Character>() != null)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        transObject.parent = this.transform;
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        transObject.parent = parentCharacters;
                        transObject.GetComponent<Character>().posX = transObject.localPosition.x;
                        transObject.GetComponent<Character>().posY = transObject.localPosition.y;
                    }
                }
            }
            else if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger)
            {
                if (transObject.GetComponent<Trigger>() != null)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        transObject.parent = this.transform;
                    }

                    if (Input.GetMouseButtonUp(0))
                    {
                        // Same release handling as for characters, under the trigger root.
                        transObject.parent = parentTriggers;
                        transObject.GetComponent<Trigger>().posX = transObject.localPosition.x;
                        transObject.GetComponent<Trigger>().posY = transObject.localPosition.y;
                    }
                }
            }
        }
    }
    //////////////////////////////////////////////////////////////
    public void Draw(ToolName toolName)
    {
        // Acts only while the mouse is over the game panel. The tile branch checks no mouse
        // button, so it paints or erases on every call. The item, character and trigger branches
        // act only on the frame the button goes down, placing one object per click and only when
        // the ray hits a layer-10 collider.
        if (isMouseEnterOnGamePanel)
        {
            RaycastHit hit;
            Ray ray = MainEditor.mainCamera.ScreenPointToRay(Input.mousePosition);

            if (MainEditor.CurrentLayer == MainEditor.Layers.Tile)
            {
                // Only the tile layer is tested (currentLayer), so an item, character or trigger
                // placed in front of a tile does not take the hit.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, currentLayer))
                {
                    // Layer 5 is Unity's built-in UI layer; hits on it are ignored by both the
                    // brush and the eraser.
                    if (hit.transform.gameObject.layer != 5 && toolName == ToolName.Brush)
                    {
                        Transform transObject = hit.transform;

                        // Copies the brush's image, number, collider type and slipperiness onto
                        // the hit tile and updates its renderer to match. currentBrush is read
                        // without a null check, so a brush must already have been chosen through
                        // SelectBrush.
                        transObject.gameObject.GetComponent<Tile>().TileImg = MainEditor.toolCurrentBrush.currentBrush.TileImg;
                        transObject.gameObject.GetComponent<Tile>().TileNum = MainEditor.toolCurrentBrush.currentBrush.TileNum;
                        transObject.gameObject.GetComponent<SpriteRenderer>().sprite = MainEditor.toolCurrentBrush.currentBrush.TileImg;

                        transObject.gameObject.GetComponent<Tile>().colliderType = MainEditor.toolCurrentBrush.currentBrush.colliderType;

                        transObject.gameObject.GetComponent<Tile>().propSlipperiness = MainEditor.toolCurrentBrush.currentBrush.propSlipperiness;

                    }
                    else if (hit.transform.gameObject.layer != 5 && toolName == ToolName.Eraser)
                    {
                        Transform transObject = hit.transform;

                        // Erasing shows the image of cameraController's FakeTile and resets the
                        // tile's number to -1, its collider to nocollider and its slipperiness to
                        // "NoSlipperiness".
                        transObject.gameObject.GetComponent<Tile>().TileImg = MainEditor.cameraController.FakeTile.GetComponent<Tile>().TileImg;
                        transObject.gameObject.GetComponent<Tile>().TileNum = -1;
                        transObject.gameObject.GetComponent<SpriteRenderer>().sprite = MainEditor.cameraController.FakeTile.GetComponent<Tile>().TileImg;

                        transObject.gameObject.GetComponent<Tile>().colliderType = (int)ColliderTypesCont.nocollider;

                        transObject.gameObject.GetComponent<Tile>().propSlipperiness = "NoSlipperiness";
                    }
                }
            }
            else if (MainEditor.CurrentLayer == MainEditor.Layers.Item)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    // Nothing is placed until an item has been chosen through SelectItem.
                    if (Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == 10 && MainEditor.toolCurrentItem.currentItem != null)
                    {
                        // The new item is built from scratch rather than cloned: name, sprite
                        // texture, image source and type are copied from the selected palette
                        // item.
                        GameObject newInstanceItem = new GameObject();
                        newInstanceItem.AddComponent<Item>();

                        newInstanceItem.GetComponent<Item>().itemName = MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemName;
                        newInstanceItem.GetComponent<Item>().itemSprite = MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSprite;
                        newInstanceItem.GetComponent<Item>().itemImgSource = MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemImgSource;

                        newInstanceItem.GetComponent<Item>().itemType = MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemType;

                        if (newInstanceItem.GetComponent<Item>().itemType == MapItems.Types.Platform)
                        {
                            // Platforms get an ItemPlatform component in addition to Item.
                            newInstanceItem.AddComponent<ItemPlatform>();
                        }
                        else if (newInstanceItem.GetComponent<Item>().itemType == MapItems.Types.Subject)
                        {
                            // Subject parameters are copied one by one into the new item's list, so
                            // each placed copy holds its own.
                            foreach (var itemSubjectParameter in MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSubject.itemParams)
                            {
                                newInstanceItem.GetComponent<Item>().itemSubject.itemParams.Add(new ItemSubject.Params { key = itemSubjectParameter.key, value = itemSubjectParameter.value, num = itemSubjectParameter.num });
                            }
                        }

                        // Position is set in world space after parenting, so the order of these
                        // two steps does not affect where the item appears. itemPosX/Y are taken
                        // from the hit object's local position.
                        newInstanceItem.transform.parent = parentItems;

                        newInstanceItem.GetComponent<Item>().itemPosX = hit.transform.localPosition.x.ToString();
                        newInstanceItem.GetComponent<Item>().itemPosY = hit.transform.localPosition.y.ToString();

                        // Layer 11 and z = -1 put the item on its own layer and in front of the
                        // map, which sits at z 0.
                        newInstanceItem.layer = 11;
                        newInstanceItem.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, -1);
                        newInstanceItem.AddComponent<SpriteRenderer>();
                        // A fixed 256 pixels per unit sizes item sprites by their texture: 256 px
                        // wide gives 1 unit and 512 px gives 2. Characters and triggers are always
                        // 1 unit wide instead.
                        newInstanceItem.GetComponent<SpriteRenderer>().sprite = Sprite.Create(MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSprite, new Rect(0, 0, MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSprite.width, MainEditor.toolCurrentItem.currentItem.GetComponent<Item>().itemSprite.height), new Vector2(0.5f, 0.5f), 256);
                        newInstanceItem.transform.localScale = new Vector3(1f, 1f, 1f);
                        // Added after the SpriteRenderer, so Unity sizes the box to the sprite's
                        // bounds. This collider is what lets later raycasts in Move and the
                        // erasers hit the item.
                        newInstanceItem.AddComponent<BoxCollider>();

                        // Registered in itemsCreated, which itemEraser removes from before
                        // destroying.
                        MainEditor.itemsCreated.Add(newInstanceItem);
                    }
                }
            }
            else if (MainEditor.CurrentLayer == MainEditor.Layers.Character)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    // Placement requires a character chosen through SelectCharacter.
                    if (Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == 10 && MainEditor.characterToolsPanel.currentCharacter != null)
                    {
                        GameObject newInstanceCharacter = new GameObject();
                        newInstanceCharacter.AddComponent<Character>();

                        newInstanceCharacter.GetComponent<Character>().Name = MainEditor.characterToolsPanel.currentCharacter.Name;
                        newInstanceCharacter.GetComponent<Character>().spriteSource = MainEditor.characterToolsPanel.currentCharacter.spriteSource;
                        newInstanceCharacter.GetComponent<Character>().texture = MainEditor.characterToolsPanel.currentCharacter.texture;
                        newInstanceCharacter.GetComponent<Character>().health = MainEditor.characterToolsPanel.currentCharacter.health;
                        newInstanceCharacter.GetComponent<Character>().level = MainEditor.characterToolsPanel.currentCharacter.level;
                        newInstanceCharacter.GetComponent<Character>().power = MainEditor.characterToolsPanel.currentCharacter.power;

                        newInstanceCharacter.transform.parent = parentCharacters;

                        // The object name is "Character_" plus the template name, e.g.
                        // "Character_Orc".
                        newInstanceCharacter.name = "Character_" + MainEditor.characterToolsPanel.currentCharacter.Name;

                        newInstanceCharacter.GetComponent<Character>().posX = hit.transform.localPosition.x;
                        newInstanceCharacter.GetComponent<Character>().posY = hit.transform.localPosition.y;

                        newInstanceCharacter.layer = 11;
                        newInstanceCharacter.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, -1);
                        newInstanceCharacter.transform.localScale = new Vector3(1f, 1f, 1f);

                        newInstanceCharacter.AddComponent<SpriteRenderer>();
                        // Pixels-per-unit equals the texture width, so every placed character is
                        // one unit wide, matching the cursor image from SelectCharacter.
                        newInstanceCharacter.GetComponent<SpriteRenderer>().sprite = Sprite.Create(MainEditor.characterToolsPanel.currentCharacter.texture, new Rect(0, 0, MainEditor.characterToolsPanel.currentCharacter.texture.width, MainEditor.characterToolsPanel.currentCharacter.texture.height), new Vector2(0.5f, 0.5f), MainEditor.characterToolsPanel.currentCharacter.texture.width);

                        newInstanceCharacter.AddComponent<BoxCollider>();

                        MainEditor.charactersCreated.Add(newInstanceCharacter);
                    }
                }
            }
            else if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    // Trigger placement mirrors character placement, using the trigger tools
                    // panel's current trigger.
                    if (Input.GetMouseButtonDown(0) && hit.transform.gameObject.layer == 10 && MainEditor.toolTriggersToolsPanel.currentTrigger != null)
                    {
                        GameObject newInstanceTrigger = new GameObject();
                        newInstanceTrigger.AddComponent<Trigger>();

                        newInstanceTrigger.GetComponent<Trigger>().Name = MainEditor.toolTriggersToolsPanel.currentTrigger.Name;
                        newInstanceTrigger.GetComponent<Trigger>().spriteSource = MainEditor.toolTriggersToolsPanel.currentTrigger.spriteSource;
                        newInstanceTrigger.GetComponent<Trigger>().texture = MainEditor.toolTriggersToolsPanel.currentTrigger.texture;
                        // triggerCode is copied along with the name and image, so each placed
                        // trigger carries its own copy of the template's code value.
                        newInstanceTrigger.GetComponent<Trigger>().triggerCode = MainEditor.toolTriggersToolsPanel.currentTrigger.triggerCode;

                        newInstanceTrigger.transform.parent = parentTriggers;

                        newInstanceTrigger.name = "Trigger_" + MainEditor.toolTriggersToolsPanel.currentTrigger.Name;

                        newInstanceTrigger.GetComponent<Trigger>().posX = hit.transform.localPosition.x;
                        newInstanceTrigger.GetComponent<Trigger>().posY = hit.transform.localPosition.y;

                        newInstanceTrigger.layer = 11;
                        newInstanceTrigger.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, -1);
                        newInstanceTrigger.transform.localScale = new Vector3(1f, 1f, 1f);

                        newInstanceTrigger.AddComponent<SpriteRenderer>();
                        newInstanceTrigger.GetComponent<SpriteRenderer>().sprite = Sprite.Create(MainEditor.toolTriggersToolsPanel.currentTrigger.texture, new Rect(0, 0, MainEditor.toolTriggersToolsPanel.currentTrigger.texture.width, MainEditor.toolTriggersToolsPanel.currentTrigger.texture.height), new Vector2(0.5f, 0.5f), MainEditor.toolTriggersToolsPanel.currentTrigger.texture.width);

                        newInstanceTrigger.AddComponent<BoxCollider>();

                        MainEditor.triggersCreated.Add(newInstanceTrigger);
                    }
                }
            }
        }
    }
    //////////////////////////////////////////////////////////////
    public void itemEraser()
    {
        // Deletes one item per click while the mouse is over the game panel.
        if (isMouseEnterOnGamePanel)
        {
            RaycastHit hit;
            Ray ray = MainEditor.mainCamera.ScreenPointToRay(Input.mousePosition);
            // Only the item mode's layers are tested here, through currentLayer. A hit must also
            // carry an Item component to be removed.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, currentLayer))
            {

                if (MainEditor.CurrentLayer == MainEditor.Layers.Item && Input.GetMouseButtonDown(0) && hit.transform.GetComponent<Item>() != null)
                {
                    // The object is removed from itemsCreated before Destroy, so the list keeps no
                    // entry for it; Destroy itself takes effect at the end of the frame.
                    MainEditor.itemsCreated.Remove(hit.transform.gameObject);
                    Destroy(hit.transform.gameObject);
                }
            }
        }
    }
    //////////////////////////////////////////////////////////////
    public void characterEraser()
    {
        // Unlike itemEraser, this is gated by the mouse-down flag and casts with no layer mask;
        // the nearest hit is deleted only if it is a Character.
        if (isMouseDownOnGamePanel)
        {
            RaycastHit hit;
            Ray ray = MainEditor.mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                if (MainEditor.CurrentLayer == MainEditor.Layers.Character && Input.GetMouseButtonDown(0))
                {
                    if (hit.transform.GetComponent<Character>() != null)
                    {
                        MainEditor.charactersCreated.Remove(hit.transform.gameObject);
                        Destroy(hit.transform.gameObject);
                    }
                }
            }
        }
    }
    //////////////////////////////////////////////////////////////
    public void triggerEraser()
    {
        // Same as characterEraser, for triggers and triggersCreated.
        if (isMouseDownOnGamePanel)
        {
            RaycastHit hit;
            Ray ray = MainEditor.mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                if (MainEditor.CurrentLayer == MainEditor.Layers.Trigger && Input.GetMouseButtonDown(0))
                {
                    if (hit.transform.GetComponent<Trigger>() != null)
                    {
                        MainEditor.triggersCreated.Remove(hit.transform.gameObject);
                        Destroy(hit.transform.gameObject);
                    }
                }
            }
        }
    }
    //////////////////////////////////////////////////////////////
    public GameObject itemParamsPanel;
    /// <summary>
    /// Panels that Move opens, closes or reloads when a platform or subject item is dropped; their
    /// active state decides which of those happens.
    /// </summary>
    public GameObject itemSubjectPanel;
    public void GamePanelMouseClick()
    {
        // Has the same effect as isMouseOnGamePanel_Down.
        isMouseDownOnGamePanel = true;
    }
    //////////////////////////////////////////////////////////////
    public void HandTouched()
    {
        // Pans the map with the mouse. On press, the character and trigger roots are parented to
        // parentItems, so moving parentItems carries all three. While the button is held, the map
        // and parentItems are set to their start positions plus the mouse's world offset; for
        // example, pressing at (2,3) and moving to (5,1) gives move (3,-2), and a map that started
        // at (0,0) goes to (3,-2,0). On release, the roots are unparented and the pan ends.
        if (isMouseDownOnGamePanel)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // parentItems itself is not reparented here; it is the transform being moved.
                parentCharacters.parent = parentItems;
                parentTriggers.parent = parentItems;

                // On the press frame the GetMouseButton block below also runs, but move is zero
                // because startPos was just set, so nothing jumps.
                startPos = MainEditor.mainCamera.ScreenToWorldPoint(Input.mousePosition);

                startMapPos = MainEditor.cameraController.Map.transform.position;
                startItemsPos = parentItems.position;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Parenting to null keeps world positions, so the roots stay where the pan left
                // them.
                parentCharacters.parent = null;
                parentTriggers.parent = null;

                startPos = Vector3.zero;
                isMouseDownOnGamePanel = false;
            }

            // The map's z is forced to 0 while it is dragged.
            if (Input.GetMouseButton(0))
            {
                move = MainEditor.mainCamera.ScreenToWorldPoint(Input.mousePosition) - startPos;

                if (move != Vector3.zero)
                {
                    MainEditor.cameraController.Map.transform.position = new Vector3(move.x, move.y, 0.0f) + startMapPos;
                    // The items root keeps its z = -1 from the start position while the map stays
                    // at z = 0, so items, characters and triggers stay in front of the tiles.
                    parentItems.position = new Vector3(move.x, move.y, 0.0f) + startItemsPos;
                }
            }
        }

        // Called on every HandTouched call, whether or not a pan is active; Scrolling has its own
        // panel check.
        Scrolling();
    }
    //////////////////////////////////////////////////////////////
    public void KeysScrolling()
    {
        // Zooms with LeftControl plus keypad + or - while a tile map is loaded. Each held frame
        // changes ZoomBox's scale by deltaTime, i.e. 1 per second; at 60 fps that is about 0.0167
        // per frame, so going from 1 to 2 takes one second. The scale is held between 0.2 and 10.
        if (MainEditor.currentTileMap != null)
        {
            // The checks read keys on every frame they are held, so the zoom is continuous rather
            // than per press.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.KeypadPlus))
            {
                axis = 1;

                // ZoomBox is moved to the cursor before the map and the object roots are parented
                // to it, on the first frame only, since moving it later would carry the map. Scaling
                // ZoomBox then zooms around the mouse point.
                if (MainEditor.cameraController.Map.transform.parent != MainEditor.cameraController.ZoomBox.transform)
                    MainEditor.cameraController.ZoomBox.transform.position = new Vector3(MainEditor.mainCursor.transform.position.x, MainEditor.mainCursor.transform.position.y, MainEditor.cameraController.ZoomBox.transform.position.z);

                MainEditor.cameraController.Map.transform.SetParent(MainEditor.cameraController.ZoomBox.transform);

                parentCharacters.parent = MainEditor.cameraController.ZoomBox.transform;
                parentTriggers.parent = MainEditor.cameraController.ZoomBox.transform;
                parentItems.parent = MainEditor.cameraController.ZoomBox.transform;

                // Only x and y are scaled, so the depth of the map and objects is unchanged.
                MainEditor.cameraController.ZoomBox.transform.localScale += new Vector3(axis * Time.deltaTime, axis * Time.deltaTime, 0.0f);
                // At or below 0.2 the scale snaps to 0.2; at or above 10.00001 it snaps to 10.
                // Values in between are left as they are.
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 0.2f)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                }
                else if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 10.00001)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(10f, 10f, 1);
                }
            }

            // Mirror of the plus branch with axis -1; from scale 1 the 0.2 floor is reached after
            // about 0.8 seconds.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.KeypadMinus))
            {
                axis = -1;

                if (MainEditor.cameraController.Map.transform.parent != MainEditor.cameraController.ZoomBox.transform)
                    MainEditor.cameraController.ZoomBox.transform.position = new Vector3(MainEditor.mainCursor.transform.position.x, MainEditor.mainCursor.transform.position.y, MainEditor.cameraController.ZoomBox.transform.position.z);

                MainEditor.cameraController.Map.transform.SetParent(MainEditor.cameraController.ZoomBox.transform);

                parentCharacters.parent = MainEditor.cameraController.ZoomBox.transform;
                parentTriggers.parent = MainEditor.cameraController.ZoomBox.transform;
                parentItems.parent = MainEditor.cameraController.ZoomBox.transform;

                MainEditor.cameraController.ZoomBox.transform.localScale += new Vector3(axis * Time.deltaTime, axis * Time.deltaTime, 0.0f);
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 0.2f)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                }
                else if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 10.00001)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(10f, 10f, 1);
                }
            }

            // Only the keypad key's release is checked, so the map stays parented to ZoomBox until
            // that key is let go, even if LeftControl is released first.
            if (Input.GetKeyUp(KeyCode.KeypadPlus))
            {
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 0.2f)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                }
                else if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 10.00001)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(10f, 10f, 1);
                }

                // SetParent(null) keeps world position and scale, so the zoomed size stays while
                // ZoomBox keeps its scale for the next zoom.
                MainEditor.cameraController.Map.transform.SetParent(null);

                parentCharacters.parent = null;
                parentTriggers.parent = null;
                parentItems.parent = null;
            }

            if (Input.GetKeyUp(KeyCode.KeypadMinus))
            {
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 0.2f)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                }
                else if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 10.00001)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(10f, 10f, 1);
                }

                MainEditor.cameraController.Map.transform.SetParent(null);

                parentCharacters.parent = null;
                parentTriggers.parent = null;
                parentItems.parent = null;
            }
        }
    }

    //////////////////////////////////////////////////////////////

    public void Scrolling()
    {
        // Zooms with the mouse wheel while the pointer is over the game panel, stepping through
        // ScrollStates; Begin, Drag and End can all run within one call.
        if (isMouseEnterOnGamePanel)
        {
            if (Input.GetAxis("Mouse ScrollWheel") != 0 && ScrollState == ScrollStates.ScrollWait)
            {
                ScrollState = ScrollStates.ScrollBegin;
            }

            if (ScrollState == ScrollStates.ScrollBegin)
            {
                // ZoomBox is moved to the cursor before anything is parented to it, so the zoom
                // centers on the mouse point. This is safe in Begin because the map is unparented
                // while the state is Wait.
                MainEditor.cameraController.ZoomBox.transform.position = new Vector3(MainEditor.mainCursor.transform.position.x, MainEditor.mainCursor.transform.position.y, MainEditor.cameraController.ZoomBox.transform.position.z);

                MainEditor.cameraController.Map.transform.SetParent(MainEditor.cameraController.ZoomBox.transform);

                parentCharacters.parent = MainEditor.cameraController.ZoomBox.transform;
                parentTriggers.parent = MainEditor.cameraController.ZoomBox.transform;
                parentItems.parent = MainEditor.cameraController.ZoomBox.transform;

                ScrollState = ScrollStates.ScrollDrag;
            }

            if (ScrollState == ScrollStates.ScrollDrag)
            {
                // The wheel changes the scale only while it lies between 0.5 and 4. Outside that
                // range, for example after a keyboard zoom to 6, the wheel leaves it unchanged in
                // both directions.
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 0.5f)
                {
                    if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 4f && Input.GetAxis("Mouse ScrollWheel") != 0)
                    {
                        MainEditor.cameraController.ZoomBox.transform.localScale += new Vector3(Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime, Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime, 0.0f);
                    }
                }
                // Same clamp to the 0.2 to 10 range as in KeysScrolling.
                if (MainEditor.cameraController.ZoomBox.transform.localScale.x <= 0.2)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                }
                else if (MainEditor.cameraController.ZoomBox.transform.localScale.x >= 10.00001)
                {
                    MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(10f, 10f, 1);
                }

                // The first frame with no wheel input ends the gesture. If the pointer leaves the
                // panel first, the state stays at Drag with the map parented until the pointer
                // comes back.
                if (Input.GetAxis("Mouse ScrollWheel") == 0)
                {
                    ScrollState = ScrollStates.ScrollEnd;
                }
            }

            // Unparenting with world positions kept fixes the zoomed map and roots in place.
            if (ScrollState == ScrollStates.ScrollEnd)
            {
                MainEditor.cameraController.Map.transform.SetParent(null);

                parentCharacters.parent = null;
                parentTriggers.parent = null;
                parentItems.parent = null;
                ScrollState = ScrollStates.ScrollWait;
            }
        }
    }

    //////////////////////////////////////////////////////////////
    public void hideCursor()
    {
        // Hides the system pointer and shows the cursor's sprite in its place.
        GetComponent<SpriteRenderer>().enabled = true;
        Cursor.visible = false;
    }
    public void showCursor()
    {
        // Reverses hideCursor: hides the sprite and brings back the system pointer.
        GetComponent<SpriteRenderer>().enabled = false;
        Cursor.visible = true;
    }

    public void isMouseOnGamePanel_Down()
    {
        // Starts a press on the game panel; HandTouched clears this on release.
        isMouseDownOnGamePanel = true;
    }
    public void isMouseOnGamePanel_Enter()
    {
        // Entering the panel swaps in the sprite cursor and enables the tools that check
        // isMouseEnterOnGamePanel.
        hideCursor();
        isMouseEnterOnGamePanel = true;
    }
    public void isMouseOnGamePanel_Exit()
    {
        showCursor();
        // Leaving restores the system pointer and stops Draw, itemEraser and Scrolling.
        isMouseEnterOnGamePanel = false;
    }
    //////////////////////////////////////////////////////////////

    void Update()
    {
        // Keyboard zoom runs before the cursor is moved, so the zoom center for this frame comes
        // from the cursor's previous position.
        KeysScrolling();

        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The cursor is placed at the mouse's world point using Camera.main, with z fixed at -10,
        // apart from objects at z -1 and the map at 0. Objects being dragged in Move are its
        // children and move with it.
        transform.position = new Vector3(mouseWorldPos.x, mouseWorldPos.y, -10f);
    }
    //////////////////////////////////////////////////////////////
    private void Awake()
    {
        // Select methods and the zoom code reach this instance through MainEditor.mainCursor, so
        // this registration must happen before they run.
        MainEditor.mainCursor = this;

    }
    //////////////////////////////////////////////////////////////
}
