/*
 * Builds a level from an XML file at startup. Awake registers this component as
 * MainGame.currentMap, then Start takes the level path from the "LevelURI" pref and calls LoadMap.
 * LoadMap reads the tileset named on the root's first child and has CutTileset append its tiles to
 * MainGame.CutTiles. It then turns each Tile node into a child sprite object, indexed into
 * CutTiles by its Type, and each Trigger node into a Trigger added to MainGame.triggers.tList.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace GameNameSpace
{
	public class Map: MonoBehaviour
	{
        /// <summary>
        /// Joined straight onto LevelsURL with no separator added, unlike the tileset path below.
        /// </summary>
        public string LevelURI;
        public TileMap tileMap;
        public List<GameObject> tilesObjects = new List<GameObject>();

        /// <summary>
        /// Builds the level saved by the editor in the game's project: one object per placed tile
        /// (its tileset cut as the editor cuts it) and the level's triggers, then puts the player
        /// at the start trigger.
        /// </summary>
        public void LoadMap()
        {
            // The tileset is read through the editor's current project.
            MainEditor.currentProject = MainGame.currentProject;
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities the file refers
            // to.
            xDoc.XmlResolver = null;
            xDoc.Load(MainGame.currentProject.LevelsURL + LevelURI);
            // The tileset name and every Tile and Trigger node are read from the root's first
            // child only.
            XmlNode gameMap = xDoc.DocumentElement.FirstChild;
            string tilesetName = gameMap.Attributes["tilesetName"].Value;
            MainGame.currentTileset.OpenTilesetFromXml(MainGame.currentProject.TilesetsURL + "/" + tilesetName + "/" + tilesetName + ".txt");
            CutTileset(MainGame.currentTileset);

            foreach (XmlNode node in gameMap.ChildNodes)
            {
                // Tiles with a negative Type are skipped. A Type is an index into CutTiles, so it
                // matches a TileNum only while CutTiles was empty before CutTileset ran.
                if (node.Name == "Tile" && int.Parse(node.Attributes["Type"].Value) >= 0)
                {
                    GameObject tile = new GameObject(node.Attributes["posX"].Value + "_" + node.Attributes["posY"].Value);
                    tile.tag = "tile";
                    tile.layer = 10;
                    tile.transform.SetParent(transform);
                    // Positions are local to this object, so moving the map moves every tile with
                    // it.
                    tile.transform.localPosition = new Vector3(float.Parse(node.Attributes["posX"].Value), float.Parse(node.Attributes["posY"].Value), 0);
                    tile.AddComponent<SpriteRenderer>().sprite = MainGame.CutTiles[int.Parse(node.Attributes["Type"].Value)].TileImg;
                    if (int.Parse(node.Attributes["ColliderType"].Value) != (int)ColliderTypesCont.nocollider)
                    {
                        // Added after the sprite is set, so the box takes the sprite's size.
                        tile.AddComponent<BoxCollider2D>();
                    }
                    tilesObjects.Add(tile);
                }
                else if (node.Name == "Trigger")
                {
                    Trigger trigger = new Trigger();
                    trigger.Name = node.Attributes["Name"].Value;
                    trigger.posX = float.Parse(node.Attributes["posX"].Value);
                    trigger.posY = float.Parse(node.Attributes["posY"].Value);
                    trigger.spriteSource = node.Attributes["spriteSource"].Value;
                    trigger.triggerCode = node.Attributes["triggerCode"].Value;
                    WWW img = new WWW("file:///" + MainGame.currentProject.TriggersetURL + trigger.spriteSource);
                    // Spins until the file is read, so the texture is ready on the next line; the
                    // frame stalls while each trigger image loads.
                    while (!img.isDone) { }
                    trigger.texture = img.texture;
                    img.Dispose();
                    MainGame.triggers.tList.Add(trigger);
                }
            }
            // Runs once every Trigger node is in tList, and the player is placed only after the
            // triggers are on the map.
            MainGame.triggers.LoadTriggersOnMap();
            MainGame.game.PlayerToStartPositionTrigger();
        }

        /// <summary>
        /// Cuts the tileset's image into MainGame.CutTiles, numbered column by column from
        /// the bottom-left as Tileset_Bar.instantiateTileset numbers them.
        /// </summary>
        void CutTileset(Tileset tileset)
        {
            int tileWidth = int.Parse(tileset.tilesetTileWidth);
            int tileHeight = int.Parse(tileset.tilesetTileHeight);
            int tileNum = 0;
            // Integer division drops any partial tile at the right or top edge. A 64x32 texture
            // with 16-pixel tiles gives 4 columns of 2 tiles, numbered 0 and 1 in column 0, 2 and
            // 3 in column 1, and so on.
            for (int x = 0; x < tileset.tilesetTexture.width / tileWidth; x++)
            {
                for (int y = 0; y < tileset.tilesetTexture.height / tileHeight; y++)
                {
                    Tile tile = new Tile();
                    tile.TileNum = tileNum;
                    // Pixels per unit equals the tile width, so each tile is one unit wide and
                    // fits the one-unit grid of tile positions.
                    tile.TileImg = Sprite.Create(tileset.tilesetTexture, new Rect(x * tileWidth, y * tileHeight, tileWidth, tileHeight), new Vector2(0.5f, 0.5f), tileWidth);
                    MainGame.CutTiles.Add(tile);
                    tileNum++;
                }
            }
        }

        void Start()
        {
            LevelURI = PlayerPrefs.GetString("LevelURI");
            LoadMap();
        }

        void Awake()
        {
            // Set in Awake so other objects can reach the map before any Start runs.
            MainGame.currentMap = this;
        }
    }
}
