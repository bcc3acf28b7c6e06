/*
 * Shows one button per file in the current project's LevelsURL folder and mirrors the same paths
 * into currentProject.Levels; Awake registers the component as MainEditor.levelManager.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject levelButtonPrefab;
    public GameObject parentLevelList;

    public List<GameObject> LevelList = new List<GameObject>();
    
    public void LoadLevelsList()
    {   
        // With no project or an empty folder nothing happens and any earlier buttons stay; a
        // rebuild first destroys old buttons and empties Levels.
        if (MainEditor.currentProject != null && Directory.GetFiles(MainEditor.currentProject.LevelsURL).Length > 0) {

            if (LevelList.Count > 0) { ClearLevelsList(); MainEditor.currentProject.Levels.Clear(); }

            foreach (string levelFile in Directory.GetFiles(MainEditor.currentProject.LevelsURL))
            {
                GameObject newBtn = Instantiate(levelButtonPrefab);
                newBtn.transform.parent = parentLevelList.transform;
                newBtn.transform.localScale = new Vector3(1, 1, 1);

                newBtn.GetComponent<LevelButton>().LevelURL = levelFile;

                // The label comes from the file name, so a file 3.xml becomes LEVEL #3.
                newBtn.GetComponent<LevelButton>().LevelName.text = "LEVEL #" + Path.GetFileNameWithoutExtension(newBtn.GetComponent<LevelButton>().LevelURL);
                
                LevelList.Add(newBtn);

                // Add in currentProject Levels
                MainEditor.currentProject.Levels.Add(levelFile);
            }   
        }
    }
    
    public void ClearLevelsList()
    {
        if (LevelList.Count > 0)
        {
            foreach (GameObject levelButton in LevelList)
            {
                Destroy(levelButton);
            }

        }
    }

    public void btn_newLevel()
    {
        // The panel hides itself even when no project is open; the create-level panel opens only
        // when one is.
        gameObject.SetActive(false);

        if (MainEditor.currentProject != null)
        {
            MainEditor.projectBar.CreateLevelPanel.SetActive(true);
        }
    }

    public void btn_Close()
    {   
        gameObject.SetActive(false);
    }

    private void Awake()
    {   
        MainEditor.levelManager = this;
    }
}
