/*
 * Drives the editor's status line. Each frame it shows the project name, level name and cursor
 * position. ShowMessage replaces that text with a message for three seconds. The messageShowing
 * flag, set there and cleared by the vp_Timer callback, is what stops Update from overwriting the
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {
	public Text progressBar;
	private bool messageShowing;

	public void ShowMessage(string msg){
		// Keeps the current text so the timer callback can put it back after three seconds.
		string tmpString = progressBar.text;
		progressBar.text = msg;
		messageShowing = true;
		vp_Timer.In(3f, delegate(){ 
			messageShowing = false;
			progressBar.text = tmpString; } );
	}

	public void ShowCursorPosition(){
		// The four branches cover each combination of project and map being set or null, filling a
		// placeholder for whichever is missing; mainCursor is read in every branch, so it must be
		// registered before Update runs.
		if(MainEditor.currentProject != null && MainEditor.currentTileMap != null){
			progressBar.text = "Проект: "+MainEditor.currentProject.Name+" | Уровень: "+MainEditor.currentTileMap.mapName+
			    " | Позиция курсора: "+MainEditor.mainCursor.transform.position;

		} else if(MainEditor.currentProject != null && MainEditor.currentTileMap == null){
			progressBar.text = "Проект: "+MainEditor.currentProject.Name+" | Уровень: [Не выбран]"+
			    " | Позиция курсора: "+MainEditor.mainCursor.transform.position;

		} else if(MainEditor.currentProject == null && MainEditor.currentTileMap != null){
			progressBar.text = "Проект: [Не загружен]"+" | Уровень: "+MainEditor.currentTileMap.mapName+
			    " | Позиция курсора: "+MainEditor.mainCursor.transform.position;

		} else {
			progressBar.text = "Проект: [Не загружен] | Уровень: [Не выбран] | Позиция курсора: "+MainEditor.mainCursor.transform.position;
		}
	}

	void Update () {
		if(!messageShowing)
			ShowCursorPosition ();
	}

	void Awake(){
		MainEditor.progressBar = this;
	}
}
