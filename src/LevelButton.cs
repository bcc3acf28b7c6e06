/*
 * Button for one level file in the level manager. Opening loads the file into a new TileMap only
 * when no map is open, then closes the manager. Deleting removes the file and this button, then
 * reloads the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LevelButton : MonoBehaviour {

    public Text LevelName;
    public string LevelURL;

    public void btn_OpenLevel()
    {
        if (MainEditor.currentTileMap == null) {
            TileMap currentMap = MainEditor.projectBar.TileMapObject.AddComponent<TileMap>();
            MainEditor.currentTileMap = currentMap;
            MainEditor.currentTileMap.OpenMapFromXml(LevelURL);
            MainEditor.tilesetBar.btn_TilesList();
            MainEditor.progressBar.ShowMessage("Открыта выбранная карта!");
        }
        // The manager closes even when a map was already open and nothing was loaded.
        MainEditor.levelManager.btn_Close();
    }

    public void btn_DeleteLevel()
    {
        // When this level is the open map (its full path, LevelsURL + mapSource, is this button's
        // URL), the map is cleared too; both branches drop the URL from the project's Levels and
        // from the manager's LevelList and delete the file.
        if (MainEditor.currentTileMap != null && MainEditor.currentProject.LevelsURL + MainEditor.currentTileMap.mapSource == LevelURL) 
        {
            MainEditor.currentTileMap.ClearTileMap();
            MainEditor.currentProject.Levels.Remove(LevelURL);
            MainEditor.levelManager.LevelList.Remove(this.gameObject);
            File.Delete(LevelURL);
            Destroy(this.gameObject);
        }
        else
        {
            MainEditor.currentProject.Levels.Remove(LevelURL);
            MainEditor.levelManager.LevelList.Remove(this.gameObject);
            File.Delete(LevelURL);
            Destroy(this.gameObject);
        }
        MainEditor.levelManager.LoadLevelsList();
    }
}
