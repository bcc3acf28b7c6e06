/*
 * Resizes the current level along one axis. setSelectedField switches which of the width and
 * height fields is editable, and btn_SetSize reads the editable one. The map is saved with the new
 * size and cleared, then reopened from its file on a new TileMap component added to the project
 * bar's TileMapObject. A status message reports the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class TIleMap_SetLevelSizePanel : MonoBehaviour {
	public InputField widthField;
	public InputField heightField;
	public void setSelectedField(){
		// After any call exactly one field is editable; if neither was, height becomes the
		// editable one.
		if(heightField.interactable){
			heightField.interactable = false;
			widthField.interactable = true;
		} else {
			heightField.interactable = true;
			widthField.interactable = false;
		}
	}
	public void btn_SetSize(){
		if(!string.IsNullOrEmpty(widthField.interactable ? widthField.text : heightField.text)){
			// The selected (interactable) field must hold a whole number above 0; other text gets
			// the same message as 0.
			int size;
			if((widthField.interactable && int.TryParse (widthField.text, out size) && size > 0) ||
				(heightField.interactable && int.TryParse (heightField.text, out size) && size > 0)){
				if(widthField.interactable){
					// The second argument is true for width and false for height, and the parsed
					// text is the third; for example, width "40" passes 40.
					MainEditor.currentTileMap.SaveMapToXml(true, true, int.Parse (widthField.text));
				} else {
					MainEditor.currentTileMap.SaveMapToXml(true, false, int.Parse (heightField.text));
				}
				// The source path is read before ClearTileMap, and a new component is loaded from
				// the saved file. LevelsURL and mapSource are joined with no separator, so
				// mapSource must carry its own leading one.
				string mapSource = MainEditor.currentTileMap.mapSource;
				MainEditor.currentTileMap.ClearTileMap ();
				TileMap loadingMap = MainEditor.projectBar.TileMapObject.AddComponent<TileMap> ();
				MainEditor.currentTileMap = loadingMap;
				MainEditor.currentTileMap.OpenMapFromXml (MainEditor.currentProject.LevelsURL + mapSource);
				MainEditor.progressBar.ShowMessage ("Размер уровня изменён!");
			} else {
				MainEditor.progressBar.ShowMessage ("Значения должны быть больше 0!");
			}
		} else {
			MainEditor.progressBar.ShowMessage ("Все поля должны быть заполнены!");
		}
		// Fields are cleared and the panel is hidden on every outcome, including failed checks.
		ClearValues ();
		this.gameObject.SetActive (false);
	}
	public void btn_Cancel(){
		ClearValues ();
		this.gameObject.SetActive (false);
	}
	private void ClearValues(){
		this.widthField.text = null;
		this.heightField.text = null;
	}
	void Awake(){
		MainEditor.mapSetLevelSizePanel = this;
	}
}
