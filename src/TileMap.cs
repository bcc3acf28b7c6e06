/*
 * Holds one editor level and moves it between the scene and an XML file. OpenMapFromXml parses a
 * saved level into the map properties and three staging lists, then calls MapLoader. MapLoader
 * clears the current map and turns the staged data into scene objects, registering them in
 * MainEditor's shared created-object lists. MapCreator instead fills those lists with a grid of
 * placeholder tiles for a new map. SaveMapToXml reads the same shared lists back, can grow the map
 * first, and writes the level to the project's levels folder. ClearTileMap destroys everything in
 * the shared lists and removes this component.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Tiles are parented to this component's transform with their grid cell as local position, so cell
/// (x, y) sits at local (x, y, 0).
/// </summary>
public class TileMap : MonoBehaviour
{
    /*************************/
    /***Map properties***/
    /*************************/
    public int mapName;
    /// <summary>
    /// Width and height are kept as strings and parsed with Int32.Parse wherever a count is needed,
    /// so a non-numeric value throws FormatException at that point.
    /// </summary>
    public string mapWidth;
    public string mapHeight;
    /// <summary>
    /// SaveMapToXml sets this to "/" plus the level number plus ".txt", a path relative to the
    /// project's levels folder.
    /// </summary>
    public string mapSource;
    /// <summary>
    /// SaveMapToXml overwrites this with the current tileset's name. On load it selects which
    /// tileset button gets clicked.
    /// </summary>
    public string mapTilesetName;

    /// <summary>
    /// A file name under the project's grounds folder. An empty string selects the standard
    /// background instead.
    /// </summary>
    public string mapBackground;
    /*************************/
    /***---***/
    /*************************/

    List<Tile> TilesMapObject = new List<Tile>();
    /// <summary>
    /// These are the staging lists that OpenMapFromXml fills and MapLoader reads. Tiles and
    /// triggers are held as plain data and rebuilt as GameObjects, while items are already finished
    /// GameObjects and are handed over unchanged.
    /// </summary>
    List<GameObject> ItemMapObject = new List<GameObject>();
    List<Trigger> TriggerMapObject = new List<Trigger>();

	/*************************/
	/***MapLoader && MapCreator***/
	/*************************/

    //Загрузка карты по загруженной карте
	public void MapLoader()
	{       
		// Clears the current map from the scene before building, but only when a current map
		// exists and has tiles; otherwise existing items, characters and triggers stay in place.
		// The current map clears its own staged lists, not the ones this map is about to read.
		MainEditor.fakeTileSettings.Reset();
        if (MainEditor.currentTileMap != null && MainEditor.tilesCreated.Count > 0)
        {
            MainEditor.currentTileMap.ClearTileMap();
        }
        
        //Create tiles, from array
        foreach (Tile tile in TilesMapObject)
        {
            // Each staged tile becomes a GameObject on layer 10 with a 1×1×0.2 box collider. It is
            // named "x_y", so a tile at (3, 5) is "3_5", and it is parented to this map so its
            // local position is its grid cell.
            GameObject tempTile = new GameObject();
            tempTile.AddComponent<SpriteRenderer>();
            tempTile.AddComponent<RectTransform>();
            tempTile.AddComponent<Tile>();
            tempTile.AddComponent<BoxCollider>();
            tempTile.layer = 10;
            tempTile.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.0f, 0.2f);
            tempTile.name = tile.TilePosition.x + "_" + tile.TilePosition.y;
            tempTile.transform.SetParent(transform);
            tempTile.transform.localPosition = tile.TilePosition;
            tempTile.GetComponent<SpriteRenderer>().sprite = tile.TileImg;
            // MapLoader copies the number, image, position and collider type onto the new Tile
            // component, and SaveMapToXml later reads these from tilesCreated.
            tempTile.GetComponent<Tile>().TileNum = tile.TileNum;
            tempTile.GetComponent<Tile>().TileImg = tile.TileImg;
            tempTile.GetComponent<Tile>().TilePosition = tile.TilePosition;
            tempTile.GetComponent<Tile>().colliderType = tile.colliderType;

            MainEditor.tilesCreated.Add(tempTile);
        }
        
        //Empty item list if not empty
        if (MainEditor.itemsCreated.Count > 0)
        {
            // Only the references are dropped here. No item GameObject is destroyed at this step.
            MainEditor.itemsCreated.Clear();
        }

        //Add items from array
        foreach (GameObject item in ItemMapObject)
        {
            // Items were built as scene objects while parsing, so they are registered as they are.
            MainEditor.itemsCreated.Add(item);
        }

        if (TriggerMapObject.Count > 0)
        {
            // Each staged trigger's data is copied onto a new GameObject carrying a Trigger
            // component, placed on layer 11 under the cursor's trigger parent.
            TriggerMapObject.ForEach((obj) => 
            { 
                GameObject tempTrigger = new GameObject();
                tempTrigger.AddComponent<Trigger>();
                tempTrigger.GetComponent<Trigger>().Name = obj.Name;
                tempTrigger.GetComponent<Trigger>().posX = obj.posX;
                tempTrigger.GetComponent<Trigger>().posY = obj.posY;
                tempTrigger.GetComponent<Trigger>().texture = obj.texture;
                tempTrigger.GetComponent<Trigger>().spriteSource = obj.spriteSource;
                tempTrigger.GetComponent<Trigger>().triggerCode = obj.triggerCode;
                
                tempTrigger.transform.parent = MainEditor.mainCursor.parentTriggers;
                tempTrigger.name = "Trigger_" + obj.Name;
                tempTrigger.layer = 11;

                // A z of -1 keeps triggers off the z = 0 plane that tiles use.
                tempTrigger.transform.localPosition = new Vector3(obj.posX, obj.posY, -1);
                tempTrigger.transform.localScale = new Vector3(1, 1, 1);
                 
                tempTrigger.AddComponent<SpriteRenderer>();
                // Pixels per unit equals the texture width, so the sprite is one unit wide. For
                // example, a 64×128 texture becomes 1×2 units.
                tempTrigger.GetComponent<SpriteRenderer>().sprite = Sprite.Create(obj.texture, new Rect(0f, 0f, obj.texture.width, obj.texture.height), new Vector2(0.5f, 0.5f), obj.texture.width);
                tempTrigger.AddComponent<BoxCollider>();

                MainEditor.triggersCreated.Add(tempTrigger);
            } );
        }

        // The layer is read before btn_BackgorundsList runs. The branch below therefore uses the
        // layer that was active when loading began, whatever that call changes.
        MainEditor.Layers currentLayer = MainEditor.CurrentLayer;

        //show current layer
        MainEditor.tilesetBar.btn_BackgorundsList();
        // A non-empty background name is resolved against the project's grounds folder. An empty
        // name falls back to the standard background.
        if (mapBackground != string.Empty) MainEditor.backgroundsBar.SelectBackgroundFromURI(MainEditor.currentProject.GroundsURL + "/" + mapBackground);
        else MainEditor.backgroundsBar.SelectStandartBackground();

        // This reopens the list for the remembered layer. Any layer not named here leaves the
        // backgrounds list open.
        if (currentLayer == MainEditor.Layers.Tile)
	    {
	        MainEditor.tilesetBar.btn_TilesList();
	    }
        else if (currentLayer == MainEditor.Layers.Item)
	    {
	        MainEditor.tilesetBar.btn_ItemsList();
	    }
        else if (currentLayer == MainEditor.Layers.Character)
	    {
	        MainEditor.tilesetBar.btn_CharactersList();
	    }
        else if (currentLayer == MainEditor.Layers.Trigger)
	    {
	        MainEditor.tilesetBar.btn_TriggersList();
	    }
        else
        {
            MainEditor.tilesetBar.btn_BackgorundsList();
        }
	}


    //При создании новой карты вызывается этот метод, который создаёт полностью заполненную ground 0 type карту.
    //Размер карты from string
    public void MapCreator()
    {
        // Int32.Parse throws on a non-numeric size. A zero or negative size makes the loops run no
        // times, so no tiles are created.
        int mapw = Int32.Parse(mapWidth);
        int maph = Int32.Parse(mapHeight);
        float posx = 0;
        float posy = 0;

        //Create map
        for (int h = 0; h <= maph - 1; h++)
        {
            // Rows are filled bottom-up and left to right. For width 3 and height 2 the tiles are
            // 0_0, 1_0, 2_0, then 0_1, 1_1, 2_1, six in all.
            for (int w = 0; w <= mapw - 1; w++)
            {
                // Every new cell uses the fake tile's image with TileNum -1. OpenMapFromXml maps a
                // negative number back to that same image.
                GameObject FakeTile = MainEditor.cameraController.FakeTile;

                //Create Tile
                GameObject tempTile = new GameObject();
                tempTile.AddComponent<SpriteRenderer>();
                tempTile.AddComponent<RectTransform>();
                tempTile.AddComponent<Tile>();
                tempTile.AddComponent<BoxCollider>();
                tempTile.layer = 10;
                tempTile.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.0f, 0.2f);
                tempTile.name = posx + "_" + posy;
                tempTile.transform.SetParent(transform);
                tempTile.transform.localPosition = new Vector3(posx, posy, 0);
                // posx advances only after the local position is set, so the TilePosition read
                // from localPosition below still holds this tile's cell.
                posx++;
                tempTile.GetComponent<SpriteRenderer>().sprite = FakeTile.GetComponent<Tile>().TileImg;
                tempTile.GetComponent<Tile>().TileNum = -1;
                tempTile.GetComponent<Tile>().TileImg = FakeTile.GetComponent<Tile>().TileImg;
                tempTile.GetComponent<Tile>().TilePosition = tempTile.transform.localPosition;
                tempTile.GetComponent<Tile>().colliderType = (int)ColliderTypesCont.nocollider;

                MainEditor.tilesCreated.Add(tempTile);
            }

            // After each row, x returns to 0 and the next row starts one unit higher.
            posx = 0;
            posy++;
        }
    }

	/// <summary>
	/// This resets the level number to -1 and the size, source and tileset name to null.
	/// mapBackground is left unchanged.
	/// </summary>
	void ValuesToZero()
    {
        mapName = -1;
        mapWidth = null;
        mapHeight = null;
        mapSource = null;
        mapTilesetName = null;
    }

    void Awake()
    {
    }

    /*************************/
    /***Clear map***/
    /*************************/

    //destroy all
    public void ClearTileMap()
    {
        // Each tile, item, character and trigger GameObject the editor tracks is destroyed, then
        // its list is emptied so no references to destroyed objects remain.
        foreach (GameObject tile in MainEditor.tilesCreated)
        {
            Destroy(tile);
        }
        
        MainEditor.tilesCreated.Clear();

        if (MainEditor.itemsCreated.Count > 0)
        {
            foreach (GameObject item in MainEditor.itemsCreated)
            {
                Destroy(item);
            }

            MainEditor.itemsCreated.Clear();
        }

        // Any exception raised while reaching the item parameters panel is caught and ignored, so
        // clearing carries on.
        try
        {
            if (MainEditor.itemParamsPanel.gameObject.activeInHierarchy) MainEditor.itemParamsPanel.gameObject.SetActive(false);
        }
        catch
        {

        }

        foreach (GameObject character in MainEditor.charactersCreated)
        {
            Destroy(character);
        }

        MainEditor.charactersCreated.Clear();

        foreach (GameObject trigger in MainEditor.triggersCreated)
        {
            Destroy(trigger);
        }
        MainEditor.triggersCreated.Clear();

        // The map, the item, character and trigger parents and the zoom box go back to unit scale,
        // so the next map starts at scale 1.
        MainEditor.cameraController.Map.transform.localScale = new Vector3(1, 1, 1);
        
        MainEditor.mainCursor.parentItems.transform.localScale = new Vector3(1, 1, 1);
        MainEditor.mainCursor.parentCharacters.transform.localScale = new Vector3(1, 1, 1);
        MainEditor.mainCursor.parentTriggers.transform.localScale = new Vector3(1, 1, 1);
        
        MainEditor.cameraController.ZoomBox.transform.localScale = new Vector3(1, 1, 1);

        // This resets the bar to the standard background and the tiles list.
        MainEditor.tilesetBar.btn_BackgorundsList();
        MainEditor.backgroundsBar.SelectStandartBackground();
        MainEditor.tilesetBar.btn_TilesList();
        // Unity's Destroy takes effect at the end of the frame, so the staging lists below are
        // still cleared on this component.
        Destroy(gameObject.GetComponent<TileMap>());
        
        //Zero arrays
        TilesMapObject.Clear();
        ItemMapObject.Clear();
    }

    /*************************/
    /***Level->Xml->Level***/
    /*************************/
    //Save->Load
	public void SaveMapToXml (bool SetLevelSize = false, bool InRight = true, int setValue = 0)
	{
	    //Create file
	    string saveTo = MainEditor.currentProject.LevelsURL + "/" + mapName + ".txt";

        // The level number names the file. Level 7, for example, is written to LevelsURL/7.txt and
        // gets mapSource "/7.txt".
        mapSource = "/" + mapName + ".txt";

	    // InsertBefore with a null reference node appends. The document is still empty at that
	    // point, so the declaration comes first and the root "Document" follows it.
	    XmlDocument xDoc = new XmlDocument();
	    XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
	    XmlElement rootElement = xDoc.CreateElement("Document");
	    xDoc.InsertBefore(xDecl, xDoc.DocumentElement);
	    xDoc.AppendChild(rootElement);

	    XmlElement parentNode = xDoc.CreateElement("GameMap");
	    // The name attribute holds the level number, which OpenMapFromXml parses back with
	    // Int32.Parse.
	    parentNode.SetAttribute("name", mapName.ToString());

        //ADD NEW AREA!!!
        if (SetLevelSize)
        {
            // With InRight, setValue new columns are added to the right of the map. Otherwise
            // setValue new rows are added above it. Every new cell is a placeholder tile like
            // those from MapCreator.
            if (InRight)
            {
                //World width setting
                float posx = Int32.Parse(mapWidth);
                float posy = 0;

                // The bounds re-parse mapWidth on each pass but stay fixed, because the width
                // string changes only after the loop. For width 10, height 4 and setValue 2, this
                // makes columns x = 10 and 11 with y = 0..3, eight tiles, and the width becomes
                // "12".
                for (int w = Int32.Parse(mapWidth); w <= Int32.Parse(mapWidth) + setValue - 1; w++)
                {
                    // Each new column is filled from y = 0 upward, and posy is reset before the
                    // next column.
                    for (int h = 0; h <= Int32.Parse(mapHeight) - 1; h++)
                    {
                        GameObject FakeTile = MainEditor.cameraController.FakeTile;

                        //Create Tile
                        GameObject tempTile = new GameObject();
                        tempTile.AddComponent<SpriteRenderer>();
                        tempTile.AddComponent<RectTransform>();
                        tempTile.AddComponent<Tile>();
                        tempTile.AddComponent<BoxCollider>();
                        tempTile.layer = 10;
                        tempTile.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.0f, 0.2f);
                        tempTile.name = posx + "_" + posy;
                        tempTile.transform.SetParent(transform);
                        tempTile.transform.localPosition = new Vector3(posx, posy, 0);
                        // posy advances after the position is set, so TilePosition below still
                        // holds this cell.
                        posy++;
                        tempTile.GetComponent<SpriteRenderer>().sprite = FakeTile.GetComponent<Tile>().TileImg;
                        tempTile.GetComponent<Tile>().TileNum = -1;
                        tempTile.GetComponent<Tile>().TileImg = FakeTile.GetComponent<Tile>().TileImg;
                        tempTile.GetComponent<Tile>().TilePosition = tempTile.transform.localPosition;
                        tempTile.GetComponent<Tile>().colliderType = (int)ColliderTypesCont.nocollider;

                        MainEditor.tilesCreated.Add(tempTile);
                    }

                    posy = 0;
                    posx++;
                }

                // The width is updated only now that the loop bounds are no longer needed.
                mapWidth = (Int32.Parse(mapWidth) + setValue).ToString();
            }
            else
            {
                //World Height setting
                float posx = 0;
                // For width 5, height 3 and setValue 1, this adds row y = 3 with x = 0..4 and the
                // height becomes "4".
                float posy = Int32.Parse(mapHeight);

                for (int h = Int32.Parse(mapHeight); h <= Int32.Parse(mapHeight) + setValue - 1; h++)
                {
                    for (int w = 0; w <= Int32.Parse(mapWidth) - 1; w++)
                    {
                        GameObject FakeTile = MainEditor.cameraController.FakeTile;

                        //Create Tile
                        GameObject tempTile = new GameObject();
                        tempTile.AddComponent<SpriteRenderer>();
                        tempTile.AddComponent<RectTransform>();
                        tempTile.AddComponent<Tile>();
                        tempTile.AddComponent<BoxCollider>();
                        tempTile.layer = 10;
                        tempTile.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.0f, 0.2f);
                        tempTile.name = posx + "_" + posy;
                        tempTile.transform.SetParent(transform);
                        tempTile.transform.localPosition = new Vector3(posx, posy, 0);
                        posx++;
                        tempTile.GetComponent<SpriteRenderer>().sprite = FakeTile.GetComponent<Tile>().TileImg;
                        tempTile.GetComponent<Tile>().TileNum = -1;
                        tempTile.GetComponent<Tile>().TileImg = FakeTile.GetComponent<Tile>().TileImg;
                        tempTile.GetComponent<Tile>().TilePosition = tempTile.transform.localPosition;
                        tempTile.GetComponent<Tile>().colliderType = (int)ColliderTypesCont.nocollider;

                        MainEditor.tilesCreated.Add(tempTile);
                    }

                    posx = 0;
                    posy++;
                }

                // As with the width, the height string changes only after its loop finishes.
                mapHeight = (Int32.Parse(mapHeight) + setValue).ToString();
            }

            
        }
        //END ADD
        
	    parentNode.SetAttribute("width", mapWidth);
	    // The size attributes are set after any growth above, so they record the enlarged size.
	    parentNode.SetAttribute("height", mapHeight);
	    parentNode.SetAttribute("source", mapSource);
        parentNode.SetAttribute("background", mapBackground);
        // The tileset name is taken from whichever tileset is current at save time.
        mapTilesetName = MainEditor.currentTileset.tilesetName;
	    parentNode.SetAttribute("tilesetName", mapTilesetName);

	    // The same node object receives the tile, item and trigger elements below, so they end up
	    // in the saved tree.
	    xDoc.DocumentElement.PrependChild(parentNode);

	    //Set all tiles
        foreach (GameObject gtile in MainEditor.tilesCreated)
        {
            // Every registered tile is written, including placeholders, whose Type is -1.
            Tile tile = gtile.GetComponent<Tile>();

            XmlElement childNode = xDoc.CreateElement("Tile");
            childNode.SetAttribute("posX", tile.TilePosition.x.ToString());
            childNode.SetAttribute("posY", tile.TilePosition.y.ToString());
            childNode.SetAttribute("Type", tile.TileNum.ToString());
            childNode.SetAttribute("Slipperiness", tile.propSlipperiness);
            childNode.SetAttribute("ColliderType", tile.colliderType.ToString());
           
            parentNode.AppendChild(childNode);
        }

        //Set all items
        foreach (GameObject itemObject in MainEditor.itemsCreated)
        {
            // The item's stored position strings are written first. Platforms replace them below.
            XmlElement childNode = xDoc.CreateElement("Item");
            childNode.SetAttribute("name", itemObject.GetComponent<Item>().itemName);
            childNode.SetAttribute("type", itemObject.GetComponent<Item>().itemType.ToString());
            childNode.SetAttribute("imgSource", itemObject.GetComponent<Item>().itemImgSource);
            childNode.SetAttribute("posX", itemObject.GetComponent<Item>().itemPosX);
            childNode.SetAttribute("posY", itemObject.GetComponent<Item>().itemPosY); 

            //Save platform params
            if (itemObject.GetComponent<Item>().itemType == MapItems.Types.Platform)
            {
                // The flags are written as the ToString of their numbers. The loader treats only
                // "1" as on, so 1 and 0 round-trip.
                childNode.SetAttribute("loop", itemObject.GetComponent<ItemPlatform>().loop.ToString());
                childNode.SetAttribute("reverse", itemObject.GetComponent<ItemPlatform>().reverse.ToString());
                childNode.SetAttribute("startOnTouch", itemObject.GetComponent<ItemPlatform>().startOnTouch.ToString());

                if (itemObject.GetComponent<ItemPlatform>().itemParams.Count > 0)
                {
                    // SetAttribute replaces the existing value, so a platform is saved at its
                    // first waypoint. Without waypoints it is saved at its current local position.
                    childNode.SetAttribute("posX", itemObject.GetComponent<ItemPlatform>().itemParams[0].xPos.ToString());
                    childNode.SetAttribute("posY", itemObject.GetComponent<ItemPlatform>().itemParams[0].yPos.ToString());
                }
                else
                {
                    childNode.SetAttribute("posX", itemObject.transform.localPosition.x.ToString());
                    childNode.SetAttribute("posY", itemObject.transform.localPosition.y.ToString());
                }

                // Each waypoint is written as a Parameter child in list order, and the loader adds
                // them back in the same order.
                foreach (ItemPlatform.Params platformParams in itemObject.GetComponent<ItemPlatform>().itemParams)
                {
                    XmlElement childNodeInChildNode = xDoc.CreateElement("Parameter");
                    childNodeInChildNode.SetAttribute("num", platformParams.num.ToString());
                    childNodeInChildNode.SetAttribute("xPos", platformParams.xPos.ToString());
                    childNodeInChildNode.SetAttribute("yPos", platformParams.yPos.ToString());
                    childNodeInChildNode.SetAttribute("speedValue", platformParams.speedValue.ToString());
                    childNodeInChildNode.SetAttribute("pauseValue", platformParams.pauseValue.ToString());
                    childNode.AppendChild(childNodeInChildNode);
                }
            }
            //Save subject params
            else if (itemObject.GetComponent<Item>().itemType == MapItems.Types.Subject && itemObject.GetComponent<Item>().itemSubject.itemParams.Count > 0)
            {
                // A subject item with no parameters gets no SubjectParam children.
                foreach (ItemSubject.Params param in itemObject.GetComponent<Item>().itemSubject.itemParams)
                {
                    XmlElement childNodeInChildNode = xDoc.CreateElement("SubjectParam");
                    childNodeInChildNode.SetAttribute("key", param.key);
                    childNodeInChildNode.SetAttribute("value", param.value);
                    childNodeInChildNode.SetAttribute("num", param.num.ToString());
                    childNode.AppendChild(childNodeInChildNode);
                }
            }
            
            parentNode.AppendChild(childNode);
        }
        
        //Set all triggers
        foreach (GameObject triggerObject in MainEditor.triggersCreated)
        {
            // Triggers store their data fields, not their GameObject transform, and MapLoader
            // rebuilds the transform from posX and posY.
            Trigger trigger = triggerObject.GetComponent<Trigger>();
            XmlElement childNode = xDoc.CreateElement("Trigger");
            childNode.SetAttribute("Name", trigger.Name);
            childNode.SetAttribute("posX", trigger.posX.ToString());
            childNode.SetAttribute("posY", trigger.posY.ToString());
            childNode.SetAttribute("spriteSource", trigger.spriteSource);
            childNode.SetAttribute("triggerCode", trigger.triggerCode);
            parentNode.AppendChild(childNode);
        }

        //Save all in xml
        xDoc.Save(saveTo);
        // The file written just above replaces any earlier save of the same level number, and the
        // whole XML is then logged.
        Debug.Log(xDoc.OuterXml);
	}
	
    //Открыть карту из xml
	public void OpenMapFromXml(string fileName)
	{
	    XmlDocument xDoc = new XmlDocument();
	    // With no resolver, external DTDs or entities the file references are not fetched. Load
	    // still throws on a missing file or malformed XML.
	    xDoc.XmlResolver = null;
	    xDoc.Load(fileName);
        Debug.Log("OPEN: " + xDoc.OuterXml);

        // получим корневой элемент
        XmlNodeList childnodes = xDoc.ChildNodes;
        // The document's children are the declaration, which has no child nodes, and the Document
        // element. Only the elements under Document are therefore read as maps.
        foreach (XmlNode root in childnodes)  
        {
            //Foreach level attributes
            foreach (XmlNode childnode in root.ChildNodes)
            {
                // Each of these attributes must be present, because a missing one makes .Value
                // throw. The name must also be an integer.
                mapName = Int32.Parse(childnode.Attributes["name"].Value);
                mapWidth = childnode.Attributes["width"].Value;
                mapHeight = childnode.Attributes["height"].Value;
                mapSource = childnode.Attributes["source"].Value;
                mapTilesetName = childnode.Attributes["tilesetName"].Value;
                mapBackground = childnode.Attributes["background"].Value;

				// Every tileset button whose tileset name matches is clicked. The tile numbers
				// below index MainEditor.tilesetTypesTilesLoaded, so they must be valid for that
				// list as it stands after these clicks.
				foreach (GameObject tilesetButton in MainEditor.tilesetBar.tilesetsList)
				{
                    if (mapTilesetName == tilesetButton.GetComponent<Tileset>().tilesetName)
					{
                        tilesetButton.GetComponent<TilesetButton>().btn_Click();
					}
				}

                //Get all post for create tileMap in Editor
                foreach (XmlNode childInChildNode in childnode.ChildNodes)
                {
                    if (childInChildNode.Name == "Tile")
                    {
                        // This Tile object only carries parsed values until MapLoader copies them
                        // onto a new GameObject.
                        Tile tempTile = new Tile();
                        tempTile.TileNum = Int32.Parse(childInChildNode.Attributes["Type"].Value);
                        // A negative number, such as the -1 written for placeholder cells, takes
                        // the fake tile's image instead of a tileset entry.
                        if (tempTile.TileNum >= 0)
                        {
                            tempTile.TileImg = MainEditor.tilesetTypesTilesLoaded[tempTile.TileNum].TileImg;
                        }
                        else
                        {
                            tempTile.TileImg = MainEditor.cameraController.FakeTile.GetComponent<Tile>().TileImg;
                        }
                        tempTile.propSlipperiness = childInChildNode.Attributes["Slipperiness"].Value;
                        tempTile.colliderType = Int32.Parse(childInChildNode.Attributes["ColliderType"].Value);
                        tempTile.TilePosition = new Vector3(float.Parse(childInChildNode.Attributes["posX"].Value), float.Parse(childInChildNode.Attributes["posY"].Value), 0);
                        TilesMapObject.Add(tempTile);
                    }
                    else if (childInChildNode.Name == "Item")
                    {
                        //Create Item
                        GameObject tempItem = new GameObject();
                        // Unlike tiles and triggers, items become GameObjects right away on layer
                        // 11, under the item bar's map object.
                        tempItem.layer = 11;
                        tempItem.AddComponent<Item>();
                        tempItem.GetComponent<Item>().itemName = childInChildNode.Attributes["name"].Value;
                        tempItem.name = tempItem.GetComponent<Item>().itemName;
                        tempItem.GetComponent<Item>().itemType = MapItems.StrToType(childInChildNode.Attributes["type"].Value);
                        tempItem.GetComponent<Item>().itemImgSource = childInChildNode.Attributes["imgSource"].Value;
                        // The WWW texture is read once the request has finished.
                        WWW img = new WWW("file:///" + MainEditor.currentProject.ItemsetURL + tempItem.GetComponent<Item>().itemImgSource);
                        while (!img.isDone) { }
                        tempItem.AddComponent<SpriteRenderer>();
                        // At 256 pixels per unit, a 512-pixel-wide image is 2 units wide. The
                        // texture is also kept on the Item as itemSprite.
                        tempItem.GetComponent<SpriteRenderer>().sprite = Sprite.Create(img.texture, new Rect(0f, 0f, img.texture.width, img.texture.height), new Vector2(0.5f, 0.5f), 256f);
                        tempItem.GetComponent<Item>().itemSprite = img.texture;
                        img.Dispose();
                        tempItem.AddComponent<BoxCollider>();
                        tempItem.GetComponent<Item>().itemPosX = childInChildNode.Attributes["posX"].Value;
                        tempItem.GetComponent<Item>().itemPosY = childInChildNode.Attributes["posY"].Value;
                        
                        tempItem.transform.parent = MainEditor.itemBar.ItemMap.transform;
                        // The position strings must parse as floats, and z is set to -91.
                        tempItem.transform.localPosition = new Vector3(float.Parse(tempItem.GetComponent<Item>().itemPosX), float.Parse(tempItem.GetComponent<Item>().itemPosY), -91);
                        tempItem.transform.localScale = new Vector3(1, 1, 1);

                        //Load platform params
                        if (tempItem.GetComponent<Item>().itemType == MapItems.Types.Platform)
                        {
                            tempItem.AddComponent<ItemPlatform>();

                            // Only the exact string "1" turns a flag on. Any other value,
                            // including "True", gives 0, and this rule holds for loop, reverse and
                            // startOnTouch alike.
                            if (childInChildNode.Attributes["loop"].Value == "1")
                            {
                                tempItem.GetComponent<ItemPlatform>().loop = 1;
                            }
                            else
                            {
                                tempItem.GetComponent<ItemPlatform>().loop = 0;
                            }

                            if (childInChildNode.Attributes["reverse"].Value == "1")
                            {
                                tempItem.GetComponent<ItemPlatform>().reverse = 1;
                            }
                            else
                            {
                                tempItem.GetComponent<ItemPlatform>().reverse = 0;
                            }

                            if (childInChildNode.Attributes["startOnTouch"].Value == "1")
                            {
                                tempItem.GetComponent<ItemPlatform>().startOnTouch = 1;
                            }
                            else
                            {
                                tempItem.GetComponent<ItemPlatform>().startOnTouch = 0;
                            }

                            // Only Parameter children are read, and the waypoints are added in
                            // file order.
                            foreach (XmlNode childInChildInChildNode in childInChildNode.ChildNodes)
                            {
                                if (childInChildInChildNode.Name == "Parameter")
                                {
                                    ItemPlatform.Params p = new ItemPlatform.Params(
                                        Int32.Parse(childInChildInChildNode.Attributes["num"].Value),
                                        float.Parse(childInChildInChildNode.Attributes["xPos"].Value),
                                        float.Parse(childInChildInChildNode.Attributes["yPos"].Value),
                                        float.Parse(childInChildInChildNode.Attributes["speedValue"].Value),
                                        float.Parse(childInChildInChildNode.Attributes["pauseValue"].Value)
                                        );

                                    tempItem.GetComponent<ItemPlatform>().itemParams.Add(p);
                                }
                            }
                        }
                        //Load subject params
                        else if (tempItem.GetComponent<Item>().itemType == MapItems.Types.Subject)
                        {
                            // Only SubjectParam children are read, each giving a key, a value and
                            // a number.
                            foreach (XmlNode childInChildInChildNode in childInChildNode.ChildNodes)
                            {
                                if (childInChildInChildNode.Name == "SubjectParam")
                                {
                                    ItemSubject.Params p = new ItemSubject.Params();

                                    p.key = childInChildInChildNode.Attributes["key"].Value;
                                    p.value = childInChildInChildNode.Attributes["value"].Value;
                                    p.num = Int32.Parse(childInChildInChildNode.Attributes["num"].Value);

                                    tempItem.GetComponent<Item>().itemSubject.itemParams.Add(p);
                                }
                            }
                        }
                        //Add new create Item in Array ItemMapObject
                        ItemMapObject.Add(tempItem);
                    }
                    // Trigger data is staged here. MapLoader builds the trigger GameObjects once
                    // the whole map has been read.
                    if (childInChildNode.Name == "Trigger")
					{
                        Trigger tempTrigger = new Trigger();
                        tempTrigger.Name = childInChildNode.Attributes["Name"].Value;
                        tempTrigger.posX = float.Parse(childInChildNode.Attributes["posX"].Value);
                        tempTrigger.posY = float.Parse(childInChildNode.Attributes["posY"].Value);
			            tempTrigger.spriteSource = childInChildNode.Attributes["spriteSource"].Value; 
                        tempTrigger.triggerCode = childInChildNode.Attributes["triggerCode"].Value; 
			            // The trigger image is loaded from the project's trigger folder, and the
			            // texture is read once the request has finished.
			            WWW img = new WWW("file:///" + MainEditor.currentProject.TriggersetURL + tempTrigger.spriteSource);
			            while (!img.isDone) { }
			            tempTrigger.texture = img.texture;
			            img.Dispose();
			            TriggerMapObject.Add(tempTrigger);
					}

                } 
                //Map load in all
                MapLoader();
            }
            
        }
	}
}
