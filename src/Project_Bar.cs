/*
 * Runs the menu bar's Project and Level drop-downs. Each header button toggles its panel and
 * highlight, and opening one first clears the others through HidePanels. Menu actions close their
 * drop-down by calling the header toggle, then act on MainEditor's current project or map, doing
 * nothing when it is null. Update adds Ctrl+S saving and closes an open drop-down once the cursor
 * leaves it, and OnApplicationQuit saves the project on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Project_Bar : MonoBehaviour {
	public GameObject TileMapObject;
	public GameObject CreateProjectPanel, CreateLevelPanel, 
	LevelManagerPanel, SetLevelSizePanel;

	public GameObject ProjectButtonPanel, LevelButtonPanel, 
	backgroundBtnProjectSelected, backgroundBtnLevelSelected;

	public void btn_Project_Click(){
		// Opening also hides the create panels and the level manager, so at most one drop-down and
		// one highlight show at a time.
		if(!ProjectButtonPanel.active){
			HidePanels ();
			backgroundBtnProjectSelected.SetActive (true);
			ProjectButtonPanel.SetActive (true);
		} else if(ProjectButtonPanel.active){
			backgroundBtnProjectSelected.SetActive (false);
			ProjectButtonPanel.SetActive (false);
		}
	}
	public void btn_CreateProject(){
		// With a tileset loaded, the click does nothing and the drop-down stays open.
		if(MainEditor.currentTileset == null){
			CreateProjectPanel.SetActive (true);
			btn_Project_Click ();
		} else {
		}
	}
	public void btn_OpenProject(){
		// Only closes the drop-down, and only when no tileset is loaded.
		if(MainEditor.currentTileset == null){
			btn_Project_Click ();
		} else {
		}
	}
	public void btn_SaveProject(){
		btn_Project_Click ();
		if(MainEditor.currentProject != null){
			MainEditor.currentProject.SaveProject ();
		} else {

		}
	}
	public void btn_Exit(){
		btn_Project_Click ();
		Application.Quit ();
	}

	public void btn_Level_Click(){
		if(!LevelButtonPanel.active){
			HidePanels ();
			backgroundBtnLevelSelected.SetActive (true);
			LevelButtonPanel.SetActive (true);
		} else if(LevelButtonPanel.active){
			backgroundBtnLevelSelected.SetActive (false);
			LevelButtonPanel.SetActive (false);
		}
	}
	public void btn_CreateLevel(){
		btn_Level_Click ();
		if(MainEditor.currentProject != null){
			CreateLevelPanel.SetActive (true);
		} else {

		}
	}
	public void btn_OpenSetLevelSizePanel(){
		btn_Level_Click ();
		if(MainEditor.currentTileMap != null){
			SetLevelSizePanel.SetActive (true);
		} else {

		}
	}
	public void btn_SaveLevel(){
		btn_Level_Click ();
		if(MainEditor.currentProject != null){
			if(MainEditor.currentTileMap != null){
				MainEditor.currentTileMap.SaveMapToXml (false, true, 0);
			} else {

			}
		} else {
			
		}
	}
	/// <summary>
	/// Unlike the other level actions, this opens the manager and loads its list without checking
	/// for a project.
	/// </summary>
	public void btn_ManagerLevel(){
		btn_Level_Click ();
		LevelManagerPanel.SetActive (true);
		MainEditor.levelManager.LoadLevelsList ();
	}
	/// <summary>
	/// SetLevelSizePanel is not touched here, so it stays open while the menus switch.
	/// </summary>
	private void HidePanels(){
		CreateProjectPanel.SetActive (false);
		CreateLevelPanel.SetActive (false);
		ProjectButtonPanel.SetActive (false);
		LevelButtonPanel.SetActive (false);
		backgroundBtnProjectSelected.SetActive (false);
		backgroundBtnLevelSelected.SetActive (false);
		LevelManagerPanel.SetActive (false);
	}

	private void OnApplicationQuit(){
		// Saving on quit goes through SaveProject, which also writes the current map and sets.
		if(MainEditor.currentProject != null){
			MainEditor.currentProject.SaveProject ();
		} else {
			
		}
	}
	void Update(){
		//Сохранение
		// Saves once per press of S while Ctrl is held.
		if(Input.GetKey (KeyCode.LeftControl) && Input.GetKeyDown (KeyCode.S)){
			btn_SaveProject ();
			// Forces the menu and its highlight off, since the toggle inside btn_SaveProject would
			// reopen them if the menu was already closed.
			ProjectButtonPanel.SetActive (false);
			backgroundBtnProjectSelected.SetActive (false);
		}
		//Исчезновение панелей
		if(MainEditor.mainCursor.transform.position.x > ProjectButtonPanel.transform.position.x + 2 ||
			MainEditor.mainCursor.transform.position.x < ProjectButtonPanel.transform.position.x - 2 ||
			MainEditor.mainCursor.transform.position.y > ProjectButtonPanel.transform.position.y + 2 ||
			MainEditor.mainCursor.transform.position.y < ProjectButtonPanel.transform.position.y - 2){
			// Reached when the cursor is more than 2 units from the panel's position on x or y;
			// for example, cursor x 5.5 with panel x 3 closes it. The toggle runs only while the
			// panel is open, so it cannot reopen it.
			if(ProjectButtonPanel.active){
				btn_Project_Click ();
			}
		}
		if(MainEditor.mainCursor.transform.position.x > LevelButtonPanel.transform.position.x + 2 ||
			MainEditor.mainCursor.transform.position.x < LevelButtonPanel.transform.position.x - 2 ||
			MainEditor.mainCursor.transform.position.y > LevelButtonPanel.transform.position.y + 2 ||
			MainEditor.mainCursor.transform.position.y < LevelButtonPanel.transform.position.y - 2){
			if(LevelButtonPanel.active){
				btn_Level_Click ();
			}
		}
	}
	void Awake(){
		MainEditor.projectBar = this;
	}
}
