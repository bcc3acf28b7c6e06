/*
 * Editor bar that builds one button per level background: a fixed standard background plus every
 * file in the current project's grounds folder. Each file is loaded through WWW into a sprite.
 * Clicking a button records the choice in the current tile map, and a chosen file is shown on the
 * Background image. Awake registers the instance as MainEditor.backgroundsBar, and
 * LoadBackgroundsList needs MainEditor.currentProject to be set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class Backgrounds_Bar : MonoBehaviour {
    public Sprite standartBackground;
    public GameObject backgroundButtonPrefab;
    public GameObject parentOfButtons;
    public GameObject Background;
    public List<GameObject> backgroundList;

    public void LoadBackgroundsList()
    {
        // Rebuilding first destroys the old buttons; when any existed, this also resets the map's
        // background to the standard one.
        ClearBackgroundsList();

        GameObject obj;
        obj = Instantiate(backgroundButtonPrefab);
        obj.transform.parent = parentOfButtons.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.GetComponent<Image>().sprite = standartBackground;
        // The standard button passes an empty path, so clicking it records an empty mapBackground
        // without loading any file.
        obj.GetComponent<Button>().onClick.AddListener(() => { BackgroundButton_Click("", standartBackground); });
        backgroundList.Add(obj);

        // Every file in the folder is taken, whatever its extension.
        string[] files = Directory.GetFiles(MainEditor.currentProject.GroundsURL);
        foreach (var file in files)
        {
            // The texture is read once the load has finished.
            var w = new WWW("file:///" + file);
            while (!w.isDone) { }
            obj = Instantiate(backgroundButtonPrefab);
            obj.transform.parent = parentOfButtons.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Pixels per unit equals the texture width, so every sprite is one unit wide; a
            // 1024x512 image becomes 1 by 0.5 units.
            Sprite buttonSprite = Sprite.Create(w.texture, new Rect(0, 0, w.texture.width, w.texture.height), new Vector2(0.5f, 0.5f), w.texture.width);
            w.Dispose();
            obj.GetComponent<Image>().sprite = buttonSprite;
            obj.GetComponent<Button>().onClick.AddListener(() => { BackgroundButton_Click(file, buttonSprite); });

            backgroundList.Add(obj);
        }
    }

    public void AddNewBackground(string file,Sprite sprite)
    {
        // The copy always gets a .png name in the grounds folder and overwrites any file of that
        // name; only the name changes, since the bytes are copied as they are.
        File.Copy(file, MainEditor.currentProject.GroundsURL + "/" + Path.GetFileNameWithoutExtension(file) + ".png", true);
        // The path now points at the copy, so both the button sprite and its click handler use the
        // project's file.
        file = MainEditor.currentProject.GroundsURL + "/" + Path.GetFileNameWithoutExtension(file) + ".png";

        var w = new WWW("file:///" + file);
        while (!w.isDone) { }
        GameObject obj = Instantiate(backgroundButtonPrefab);
        obj.transform.parent = parentOfButtons.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Sprite buttonSprite = Sprite.Create(w.texture, new Rect(0, 0, w.texture.width, w.texture.height), new Vector2(0.5f, 0.5f), w.texture.width);
        w.Dispose();
        obj.GetComponent<Image>().sprite = buttonSprite;
        obj.GetComponent<Button>().onClick.AddListener(() => { BackgroundButton_Click(file, buttonSprite); });
        backgroundList.Add(obj);
    }

    public void BackgroundButton_Click(string file, Sprite sprite)
    {
        if (MainEditor.currentTileMap != null) {
            // SelectBackgroundFromURI stores only the file name, which TileMap joins to GroundsURL.
            if (file != string.Empty) SelectBackgroundFromURI(file);
            else SelectStandartBackground();
        } else {
            MainEditor.progressBar.ShowMessage("Сначала нужно создать или открыть уровень!");
        }
    }

    public void btn_NewBackground_Click()
    {
        if (MainEditor.currentProject != null) {
            if (MainEditor.currentTileMap != null) {
            } else {
                MainEditor.progressBar.ShowMessage("Сначала нужно создать или открыть уровень!");
            }
        } else {
            MainEditor.progressBar.ShowMessage("Сначала нужно создать или открыть проект!");
        }
    }

    public void SelectBackground(Sprite sprite)
    {
        Background.GetComponent<Image>().sprite = sprite;
    }

    public void SelectBackgroundFromURI(string uri)
    {
        var w = new WWW("file:///" + uri);
        while (!w.isDone) { }
        Sprite sprite = Sprite.Create(w.texture, new Rect(0, 0, w.texture.width, w.texture.height), new Vector2(0.5f, 0.5f), w.texture.width);
        w.Dispose();
        // Keeps the file name only; for example, a path ending in sky.png stores sky.png.
        MainEditor.currentTileMap.mapBackground = Path.GetFileName(uri);
        SelectBackground(sprite);
    }

    public void SelectStandartBackground()
    {
        MainEditor.currentTileMap.mapBackground = string.Empty;
        Background.GetComponent<Image>().sprite = standartBackground;
    }

    void ClearBackgroundsList()
    {
        // With an empty list nothing happens, so the map's background and the shown sprite keep
        // their values.
        if (backgroundList.Count > 0) {
            backgroundList.ForEach(btn => {
                // A file button's texture was loaded for it; the standard picture stays.
                if (btn.GetComponent<Image>().sprite != standartBackground) Destroy(btn.GetComponent<Image>().sprite.texture);
                Destroy(btn);
            });
            backgroundList.Clear();
            if (MainEditor.currentTileMap != null) {
                MainEditor.currentTileMap.mapBackground = string.Empty;
            }
            Background.GetComponent<Image>().sprite = standartBackground; 
        }
    }

    void Awake()
    {
        MainEditor.backgroundsBar = this;
    }
}
