/*
 * Handles the new-project form. btn_Create first unloads the current project state. Then, if the
 * name and folder fields are both non-empty, it builds a Project, creates its folders and makes it
 * current with an empty Itemset. The form is cleared and hidden on every path.
 */
using UnityEngine;
using UnityEngine.UI;

public class Project_CreatePanel : MonoBehaviour {
	public InputField projectName;
	public InputField projectFolderUrl;

	public void btn_Browse(){
	}

	public void btn_Create(){
		// Clearing runs even when a field is empty, so an invalid form still unloads the current
		// project.
		ClearProject ();
		if(projectName.text.Length > 0){
			if(projectFolderUrl.text.Length > 0){
				Project currentProject = new Project (projectFolderUrl.text);
				currentProject.Name = projectName.text;
				// The constructor already set FolderUrl from the same text; LoadProjectAssets then
				// appends the name to it.
				currentProject.FolderUrl = projectFolderUrl.text;
				currentProject.LoadProjectAssets ();
				MainEditor.currentProject = currentProject;
				MainEditor.currentItemset = new Itemset ();
			} else {
				//Длина пути получилась 0. Что-то пошло не так!
			}
		} else {
			//Длина имени получилаись 0. Что-то пошло не так!
		}
		btn_Cancel ();
	}
	public void ClearProject(){
		// Tileset objects and tile parents are destroyed only when the bar lists at least one
		// tileset.
		if(MainEditor.tilesetBar.tilesetsList.Count > 0){
			MainEditor.tilesetBar.tilesetsList.ForEach (delegate(GameObject tset){
				Destroy(tset);
			});
			MainEditor.tilesetBar.tilesetsList.Clear ();
			MainEditor.tilesetBar.parentOfTiles.ForEach (delegate(GameObject tilesParent){
				Destroy(tilesParent);
			});
			MainEditor.tilesetBar.parentOfTiles.Clear ();
		}
		MainEditor.tilesets.Clear ();
		MainEditor.currentProject = null;
		MainEditor.currentTileset = null;
		MainEditor.currentItemset = null;
		if(MainEditor.levelManager != null && MainEditor.levelManager.LevelList.Count > 0){
			MainEditor.levelManager.ClearLevelsList ();
		}
	}
	public void btn_Cancel(){
		this.projectName.text = null;
		this.projectFolderUrl.text = null;
		this.gameObject.SetActive (false);
	}
}
