/*
 * Keeps a project's name, folder and subfolder paths, and reads and writes the project file. The
 * constructor derives paths from a folder, and LoadProjectAssets moves the project into a
 * subfolder named after it and creates the subfolders. SaveProject first saves the current map and
 * sets, then writes an XML file, FolderUrl/Name.txt, listing the tileset paths. OpenProject reads
 * that file back, refills MainEditor.tilesets and, for the platformer editor, reloads every set
 * through the tileset bar.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class Project{
	public string Name;
	public string FolderUrl;
	public List<string> Levels = new List<string>();
	public string GroundsURL;
	public string LevelsURL;
	public string TilesetsURL;
	public string ItemsetURL;
	public string CharactersetsURL;
	public string TriggersetURL;
	public string LastTilesetName;

	public Project(string folderURL){
		FolderUrl = folderURL;
		this.GroundsURL = FolderUrl + "/GROUNDS";
		this.LevelsURL = FolderUrl + "/LEVELS";
		this.TilesetsURL = FolderUrl + "/TILESETS";
		this.ItemsetURL = FolderUrl + "/ITEMSET";
		this.CharactersetsURL = FolderUrl + "/CHARACTERSETS";
		this.TriggersetURL = FolderUrl + "/TRIGGERSET";
	}
	/// <summary>
	/// Name must be set first. With folder "C:/Proj" and Name "Game", FolderUrl becomes
	/// "C:/Proj/Game" and LevelsURL becomes "C:/Proj/Game/LEVELS".
	/// </summary>
	public void LoadProjectAssets(){
		Directory.CreateDirectory (FolderUrl + "/" + Name);
		FolderUrl = FolderUrl + "/" + Name;
		Directory.CreateDirectory (FolderUrl + "/GROUNDS");
		Directory.CreateDirectory (FolderUrl + "/LEVELS");
		Directory.CreateDirectory (FolderUrl + "/TILESETS");
		Directory.CreateDirectory (FolderUrl + "/ITEMSET");
		Directory.CreateDirectory (FolderUrl + "/CHARACTERSETS");
		Directory.CreateDirectory (FolderUrl + "/TRIGGERSET");
		this.GroundsURL = FolderUrl + "/GROUNDS";
		this.LevelsURL = FolderUrl + "/LEVELS";
		this.TilesetsURL = FolderUrl + "/TILESETS";
		this.ItemsetURL = FolderUrl + "/ITEMSET";
		this.CharactersetsURL = FolderUrl + "/CHARACTERSETS";
		this.TriggersetURL = FolderUrl + "/TRIGGERSET";
	}
	public void ReloadProject(){
		// Saving first writes the in-memory map and sets to disk, so the reopen reads current data
		// from the file SaveProject has just written.
		SaveProject ();
		OpenProject (FolderUrl);
	}
	public void SaveProject(){
		if(MainEditor.currentTileMap != null){
			MainEditor.currentTileMap.SaveMapToXml (false, true, 0);
		}
		if(MainEditor.currentTileset != null){
			MainEditor.currentTileset.SaveTileset ();
		}
		// The itemset is saved only when it holds items, while the other sets are saved whenever
		// they are present.
		if(MainEditor.currentItemset.itemset.Count > 0){
			MainEditor.currentItemset.SaveItemset ();
		}
		if(MainEditor.currentCharacterset != null){
			MainEditor.currentCharacterset.SaveCharacterset ();
		}
		if(MainEditor.currentTriggerset != null){
			MainEditor.currentTriggerset.SaveTriggerset ();
		}
		string destinationFile = FolderUrl+"/"+Name+".txt";

		XmlDocument xmlDoc = new XmlDocument ();

		XmlDeclaration xmldecl;
		xmldecl = xmlDoc.CreateXmlDeclaration ("1.0", "utf-8", null);

		XmlElement root = xmlDoc.CreateElement ("Document");

		// DocumentElement is still null here, so the declaration goes in as the only node, and the
		// root appended next follows it.
		xmlDoc.InsertBefore (xmldecl, xmlDoc.DocumentElement);
		xmlDoc.AppendChild (root);

		XmlElement nodProject = xmlDoc.CreateElement("Project");
		nodProject.SetAttribute ("Name", Name);
		nodProject.SetAttribute ("FolderURL", FolderUrl);
		nodProject.SetAttribute ("LastTilesetName", LastTilesetName);
		root.AppendChild (nodProject);

		for(int i = 0; i <= MainEditor.tilesets.Count-1; i++){
			XmlElement nodTileset;
			nodTileset = xmlDoc.CreateElement ("Tileset");
			nodTileset.SetAttribute ("TilesetURL", MainEditor.tilesets [i]);
			nodProject.AppendChild (nodTileset);
		}

		Debug.Log ("PROJECT SAVE: " + xmlDoc.OuterXml);
		xmlDoc.Save(destinationFile);
	}
	public void OpenProject(string Source, bool isPlatformerEditor = true){

		XmlDocument xmlDoc = new XmlDocument ();
		// With no resolver, Load does not fetch external resources such as DTDs that the file may
		// reference.
		xmlDoc.XmlResolver = null;
		// The file is looked up by the folder's last segment: Source "C:/Proj/Game" loads
		// "C:/Proj/Game/Game.txt", which matches what SaveProject writes when that segment equals
		// Name.
		xmlDoc.Load (Source + "/" + Path.GetFileName(Source) + ".txt");

		XmlNodeList nodDocs = xmlDoc.ChildNodes;
		// The declaration node has no children, so only the Document root yields Project elements,
		// and every child of a Project is read as a Tileset.
		foreach (XmlNode nodDoc in nodDocs) {
			foreach (XmlNode nodProject in nodDoc) {
				this.Name = nodProject.Attributes ["Name"].Value;
				// Source is used instead of the stored FolderURL attribute, so the paths follow
				// wherever the file was opened from.
				this.FolderUrl = Source;
				this.LastTilesetName = nodProject.Attributes ["LastTilesetName"].Value;
				// The file's list replaces the one in memory, so a reload holds each tileset once.
				MainEditor.tilesets.Clear ();
				foreach (XmlNode nodTileset in nodProject) {
					MainEditor.tilesets.Add (nodTileset.Attributes ["TilesetURL"].Value);
				}
			}
		}
		this.GroundsURL = FolderUrl + "/GROUNDS";
		this.LevelsURL = FolderUrl + "/LEVELS";
		this.TilesetsURL = FolderUrl + "/TILESETS";
		this.ItemsetURL = FolderUrl + "/ITEMSET";
		this.CharactersetsURL = FolderUrl + "/CHARACTERSETS";
		this.TriggersetURL = FolderUrl + "/TRIGGERSET";
		// Each list button is pressed before its matching Open call, and the sequence ends on
		// btn_TilesList. currentCharacterset and currentTriggerset are used right after their
		// buttons, so those calls must leave them set.
		if(isPlatformerEditor){
			MainEditor.tilesetBar.LoadTilesets();
			MainEditor.tilesetBar.btn_ItemsList();
			MainEditor.currentItemset.OpenItemset();
			MainEditor.tilesetBar.btn_CharactersList();
			MainEditor.currentCharacterset.OpenCharacterset();
			MainEditor.tilesetBar.btn_TriggersList();
			MainEditor.currentTriggerset.OpenTriggerset();
			MainEditor.tilesetBar.btn_TilesList();
		}
	}
	~Project(){
		Name = null;
		FolderUrl = null;
	}
}
