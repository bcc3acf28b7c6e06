using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialog that creates a new level file after checking the name is free and tiles are loaded.
/// </summary>
public class TileMap_CreatePanel : MonoBehaviour
{
    public InputField mapName;
    public InputField mapWidth;
    public InputField mapHeight;

    void Awake()
    {
        MainEditor.mapCreatePanel = this;
    }

    public void btn_Cancel()
    {
        mapName.text = null;
        mapWidth.text = null;
        mapHeight.text = null;

        gameObject.SetActive(false);
    }

    public void btn_Create()
    {
        //Search уровень с таким же именем
        int sameNameLevels = 0;
        // Levels are matched by file name without extension, so "7.txt" blocks another level named
        // 7.
        string[] levels = Directory.GetFiles(MainEditor.currentProject.LevelsURL);
        foreach (string item in levels)
        {
            if (mapName.text == Path.GetFileNameWithoutExtension(item))
            {
                sameNameLevels++;
            }
        }
        
        //Если уровень с таким же именем не найден то будем создавать
        if ( sameNameLevels == 0)
        {
            //Если есть загруженные тайлы то будем создавать
            if (MainEditor.tilesetTypesTilesLoaded.Count > 0)
            {
                // If a map is already open, the dialog just closes and no map is created.
                if (MainEditor.currentTileMap == null)
                {
                    // The number names the level's file, and the map is built from the width and
                    // height, so all three must be whole numbers.
                    int number, width, height;
                    if (!Int32.TryParse(mapName.text, out number) || !Int32.TryParse(mapWidth.text, out width) || !Int32.TryParse(mapHeight.text, out height))
                    {
                        MainEditor.progressBar.ShowMessage("Номер и размеры уровня должны быть целыми числами!");
                        return;
                    }

                    //Адд карты
                    TileMap AddTileMap = MainEditor.projectBar.TileMapObject.AddComponent<TileMap>();

                    //Установка параметров
                    AddTileMap.mapName = number;
                    AddTileMap.mapWidth = mapWidth.text;
                    AddTileMap.mapHeight = mapHeight.text;
                    // mapSource is still unset at this point, so the path SaveMapToXml writes to
                    // is listed, as the level manager lists the files.
                    MainEditor.currentProject.Levels.Add(MainEditor.currentProject.LevelsURL + "/" + number + ".txt");

                    //Установка выбранной карты
                    MainEditor.currentTileMap = AddTileMap;

                    //Создание карты по параметрам
                    MainEditor.currentTileMap.MapCreator();

                    // Saves right away so the new level exists as a file in the project folder.
                    AddTileMap.SaveMapToXml(false);
                    btn_Cancel();

                    MainEditor.progressBar.ShowMessage("Создана новая карта и сохранена!");
                }
                else
                {
                    btn_Cancel();
                }
            }
            else
            {
                btn_Cancel();
            }
        }
        else
        {
            MainEditor.progressBar.ShowMessage("Уровень с таким номером уже существует в этом проекте!");
        }      
    }
}
