using UnityEngine;
using System.Collections.Generic; // for lists
using UnityEngine.UI; // for button control
using System.Xml; // for xml operations
using System.Linq; // for extensions to easy use xml again
using System.IO; // for working with directory, files

/// <summary>
/// Holds one tileset's settings as strings exactly as written to and read from its XML file; the
/// numeric fields are parsed with int.Parse when the tileset is cut, so they must hold plain
/// integers.
/// </summary>
public class Tileset : MonoBehaviour
{
	public string tilesetName; // имя тайлсета
	public string tilesetSource; // путь до тайлсета
	public string tilesetFileXMLSource;
	public string tilesetAmountTilesOfWidth; // сколько по горизонтали
	public string tilesetAmountTilesOfHeight; // сколько по вертикали
	public string tilesetTileWidth; // 16
	public string tilesetTileHeight; // 16
	public Texture2D tilesetTexture;
	public List<Tile> tiles = new List<Tile>();
	public List<Sprite> sprites = new List<Sprite>(); // list of sprites - our tileset cutted for tiles
	
	public void SaveTileset() {
		// CREATE NEW TILESET IN OUR PROJECT IN PROJECTS FOLDER 

		string tempTilesetUrl_XMLPath = tilesetName + "/" + tilesetName + ".txt";
		// This relative path ("name/name.txt") is what the project's tileset list stores and what
		// later loads join to TilesetsURL.
		tilesetFileXMLSource = tempTilesetUrl_XMLPath;

		// creating directory for tileset
		if(!Directory.Exists ( tilesetFileXMLSource + "/"+tilesetName ) ){
			// create directory in Tilesets directory
			Directory.CreateDirectory ( MainEditor.currentProject.TilesetsURL + "/" + tilesetName );
			// copy image for directory
			if (!File.Exists (MainEditor.currentProject.TilesetsURL + "/" + tilesetName + "/tileset.png")) {
				// Overwrite is allowed, but the copy only runs when tileset.png is missing, so an
				// image already in the project is never replaced by a new source.
				File.Copy(Path.Combine(MainEditor.currentProject.TilesetsURL, tilesetSource), MainEditor.currentProject.TilesetsURL + "/" + tilesetName + "/tileset.png", true);
			}
			// Either way the source becomes relative to TilesetsURL, which is the form
			// OpenTilesetFromXml expects when it loads the image.
			tilesetSource = tilesetName + "/tileset.png";
		}
		else{
			if (!File.Exists (MainEditor.currentProject.TilesetsURL + "/" + tilesetName + "/tileset.png")) {
				File.Copy(Path.Combine(MainEditor.currentProject.TilesetsURL, tilesetSource), MainEditor.currentProject.TilesetsURL + "/" + tilesetName + "/tileset.png", true);
			}
			tilesetSource = tilesetName + "/tileset.png";
		}

		// save tiles

		// Creating xml doc
		XmlDocument doc = new XmlDocument ();
		XmlDeclaration xmldecl;

		xmldecl = doc.CreateXmlDeclaration ("1.0", "utf-8", null);

		XmlElement root = doc.CreateElement ("Document");
		// DocumentElement is still null here, so the declaration simply becomes the first node,
		// ahead of the root appended next.
		doc.InsertBefore (xmldecl, doc.DocumentElement);
		doc.AppendChild (root);

		// INFORMATION
		XmlElement TilesetInfo = doc.CreateElement ("Tileset");

		TilesetInfo.SetAttribute("tilesetName", tilesetName);
		TilesetInfo.SetAttribute("tilesetSource", tilesetSource);
		TilesetInfo.SetAttribute ("tilesetFileXMLSource", tilesetFileXMLSource);
		TilesetInfo.SetAttribute ("tilesetAmountTilesOfWidth", tilesetAmountTilesOfWidth);
		TilesetInfo.SetAttribute ("tilesetAmountTilesOfHeight", tilesetAmountTilesOfHeight);
		TilesetInfo.SetAttribute ("tilesetTileWidth", tilesetTileWidth);
		TilesetInfo.SetAttribute ("tilesetTileHeight", tilesetTileHeight);

		root.AppendChild (TilesetInfo);

		// сохраняем тайлы
		if (tiles.Count > 0) {
			// проходим по всем существующим тайлам тайлсета
			foreach (Tile tile in tiles) {
				// Tiles are written as children of the Tileset element, which is the nesting
				// OpenTilesetFromXml reads back (Document > Tileset > Tile).
				XmlElement currentTile = doc.CreateElement("Tile");
				currentTile.SetAttribute("TileNum", tile.TileNum.ToString());
				currentTile.SetAttribute ("ColliderType", tile.colliderType.ToString());
				currentTile.SetAttribute ("PropSlipperiness", tile.propSlipperiness);
				TilesetInfo.AppendChild(currentTile);
			}
		}

		// save file
		doc.Save (MainEditor.currentProject.TilesetsURL+"/" + tempTilesetUrl_XMLPath);
	}

	/// <summary>
	/// Deletes the whole tileset folder with its image and XML; the menu objects are removed only
	/// when this is the current tileset.
	/// </summary>
	public void DeleteTileset()
	{
		
		try {
			// Delete tileset from project directory
			Directory.Delete(MainEditor.currentProject.TilesetsURL + "/" + tilesetName, true);
			
			// Menus are matched by GameObject name, which LoadTilesets sets to tilesetName, so a
			// rename without a reload leaves them in place.
			if(MainEditor.currentTileset == this)
			{
				// Close current tileset all like backgrounds menu
				MainEditor.tilesetBar.parentOfTiles.All(parentTiles => 
				{	if(parentTiles.name == tilesetName)
					{Destroy(parentTiles);}; return true;});
				
				// Destroy Button from menu
				MainEditor.tilesetBar.tilesetsList.All(tset => 
				{	if(tset.name == tilesetName)
					{Destroy(tset);}; return true;});
				
				if(MainEditor.currentTileset == this){
					// Clear current tileset
					MainEditor.currentTileset = null;
				}
			}
		}catch {
			// Any failure, including a missing folder, is only logged and the menus are left as
			// they were.
			Debug.Log("Error: Tileset.cs ..87..");
		}
	}
	
	/// <summary>
	/// Expects Document &gt; Tileset &gt; Tile nesting as written by SaveTileset; a missing
	/// attribute throws on .Value, and a non-numeric TileNum or ColliderType throws in int.Parse.
	/// </summary>
	public void OpenTilesetFromXml(string fileName){
		XmlDocument myXmlDocument = new XmlDocument();
		// With no resolver set, external DTDs and entities are not fetched while loading.
		myXmlDocument.XmlResolver = null;

		myXmlDocument.Load(fileName);

		XmlNodeList nodeList = myXmlDocument.ChildNodes;

		foreach (XmlNode nodeLvlOne in nodeList)
		{
			// Each child of the root overwrites the same fields, so with several Tileset elements
			// the last one wins while tiles from all of them pile into one list.
			foreach(XmlNode nodeTileset in nodeLvlOne)
			{
				Debug.Log (nodeTileset.OuterXml);
		
				// Get tileset data from xml
				
				tilesetName = nodeTileset.Attributes["tilesetName"].Value;
				tilesetSource = nodeTileset.Attributes["tilesetSource"].Value;
				tilesetFileXMLSource = nodeTileset.Attributes["tilesetFileXMLSource"].Value;
				tilesetAmountTilesOfWidth = nodeTileset.Attributes["tilesetAmountTilesOfWidth"].Value;
				tilesetAmountTilesOfHeight = nodeTileset.Attributes["tilesetAmountTilesOfHeight"].Value;

				tilesetTileWidth = nodeTileset.Attributes["tilesetTileWidth"].Value;
				tilesetTileHeight = nodeTileset.Attributes["tilesetTileHeight"].Value;

				// The texture is read once the load has finished.
				WWW imageTilesetFromProjectDirectory = new WWW ("file:///" + MainEditor.currentProject.TilesetsURL +"/" + tilesetSource);
				while (!imageTilesetFromProjectDirectory.isDone) { }
				tilesetTexture = imageTilesetFromProjectDirectory.texture;
				imageTilesetFromProjectDirectory.Dispose ();

				// Tiles are appended without clearing, so calling this twice on one object doubles
				// the tile list.
				foreach(XmlNode lastLvlXmlTag in nodeTileset)
				{
					Tile currenttile = new Tile();
					currenttile.TileNum = int.Parse(lastLvlXmlTag.Attributes["TileNum"].Value);
					currenttile.colliderType = int.Parse (lastLvlXmlTag.Attributes["ColliderType"].Value);
					currenttile.propSlipperiness = lastLvlXmlTag.Attributes["PropSlipperiness"].Value;
					// add all this data in tileset
					tiles.Add(currenttile);
				}
			}
		}
	}

	~ Tileset() {
		tilesetTexture = null;
		tilesetSource = null;
		tilesetAmountTilesOfWidth = null;
		tilesetAmountTilesOfHeight = null;
		tilesetTileWidth = null;
		tilesetTileHeight = null;
	}
}
