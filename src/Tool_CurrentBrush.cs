/*
 * Holds the editor's selected tile and shows its sprite. LoadStartBrush takes the first loaded
 * tile, so that list must not be empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_CurrentBrush : MonoBehaviour
{
    public Tile currentBrush;

    public void LoadStartBrush()
    {
        currentBrush = MainEditor.tilesetTypesTilesLoaded[0];
        setBrushSprite(currentBrush.TileImg);
    }

    public void setBrushSprite(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }

    void Awake()
    {
        //Запись в MS
        MainEditor.toolCurrentBrush = this;
    }
}
