using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

public class Triggerset_Bar : MonoBehaviour
{
    public Transform btnsParent;
    public GameObject btnPrefab;
    public GameObject selectedTrigger;


    public GameObject createPanel;

    public List<GameObject> loadedTriggers = new List<GameObject>();

    public void btn_CreateNewTrigger()
    {
        createPanel.SetActive(true);
    }

    /// <summary>
    /// Creates a button for a new trigger, copies its image into the trigger folder, stores it in
    /// the set and saves the set at once.
    /// </summary>
    public void AddTrigger(Trigger inTrigger)
    {
        //Создание кнопки и её настройка
        GameObject newButton = Instantiate(btnPrefab);
        newButton.transform.parent = btnsParent;
        // Reparenting can change scale, so it is reset to 1.
        newButton.transform.localScale = new Vector3(1, 1, 1);

        newButton.GetComponent<btn_TriggerPrefab>().Name.text = inTrigger.Name;
        newButton.GetComponent<btn_TriggerPrefab>().image.sprite = Sprite.Create(inTrigger.texture, new Rect(0, 0, inTrigger.texture.width, inTrigger.texture.height), new Vector2(0.5f, 0.5f), inTrigger.texture.width);

        //Загрузить информацию о триггере в компонент кнопки здесь
        newButton.GetComponent<Trigger>().Name = inTrigger.Name;
        // The new trigger's image replaces any file of that name, unless it is that file, so it
        // shows after a reload too.
        if (inTrigger.spriteSource != MainEditor.currentProject.TriggersetURL + "/" + inTrigger.Name + ".png") //Если версия триггера не находится в папке триггеров
        {
            File.Copy(inTrigger.spriteSource, MainEditor.currentProject.TriggersetURL + "/" + inTrigger.Name + ".png", true); //Скопировать её туда с перезаписью
        }
        // Stored relative so the set still loads if the project folder moves.
        newButton.GetComponent<Trigger>().spriteSource = "/" + inTrigger.Name + ".png";
        newButton.GetComponent<Trigger>().texture = inTrigger.texture;
        newButton.GetComponent<Trigger>().triggerCode = inTrigger.triggerCode;

        //Добавление листенера
        newButton.GetComponent<Button>().onClick.AddListener(() => { MainEditor.mainCursor.SelectTrigger(newButton); });
        //Запись в список кнопок в Triggerset_Bar (локальный список)
        loadedTriggers.Add(newButton);
        // The set holds the button's own Trigger component, so the button and the set share one
        // object.
        MainEditor.currentTriggerset.triggers.Add(newButton.GetComponent<Trigger>());

        MainEditor.currentTriggerset.SaveTriggerset();
        

    }

    /// <summary>
    /// Rebuilds all buttons from the set without saving, so loading does not rewrite the file.
    /// </summary>
    public void LoadTriggerset()
    {
        ClearTriggersList();
        MainEditor.currentTriggerset.triggers.ForEach(delegate (Trigger obj)
        {
            //Создание кнопки и её настройка
            GameObject newButton = Instantiate(btnPrefab);
            newButton.transform.parent = btnsParent;
            newButton.transform.localScale = new Vector3(1, 1, 1);

            newButton.GetComponent<btn_TriggerPrefab>().Name.text = obj.Name;
            newButton.GetComponent<btn_TriggerPrefab>().image.sprite = Sprite.Create(obj.texture, new Rect(0, 0, obj.texture.width, obj.texture.height), new Vector2(0.5f, 0.5f), obj.texture.width);

            newButton.GetComponent<Trigger>().Name = obj.Name;
            newButton.GetComponent<Trigger>().spriteSource = obj.spriteSource;
            newButton.GetComponent<Trigger>().texture = obj.texture;
            newButton.GetComponent<Trigger>().triggerCode = obj.triggerCode;

            //Добавление листенера
            newButton.GetComponent<Button>().onClick.AddListener(() => { MainEditor.mainCursor.SelectTrigger(newButton); });
            //Запись в список кнопок в Triggerset_Bar (локальный список)
            loadedTriggers.Add(newButton);
        });
    }

        
    

    /// <summary>
    /// Destroys every button before the list is emptied, leaving no orphans in the scene.
    /// </summary>
    private void ClearTriggersList()
    {
        if (loadedTriggers.Count > 0)
        {
            loadedTriggers.ForEach(delegate (GameObject obj)
            {
                Destroy(obj);
            });
            loadedTriggers.Clear();
        }
    }




    void Awake()
    {
        MainEditor.triggersetBar = this;
    }
}
