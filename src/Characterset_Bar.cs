/*
 * Shows one button per character and keeps the buttons in step with the project's characterset.
 * AddCharacter builds a button for a newly created character and copies its image into the
 * characterset folder. It stores the data in the button's own Character component, then adds that
 * component to the set and saves. LoadCharacters instead rebuilds every button from the set after
 * a file load, without saving. loadedCharacters and the set are parallel lists, and
 * btn_CharacterPrefab rebuilds the set from the buttons on delete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Characterset_Bar : MonoBehaviour {

    public GameObject createPanel;
    public GameObject btnPrefab;
    public Transform btnsParent;
    public List<GameObject> loadedCharacters = new List<GameObject>();
    /// <summary>
    /// btn_CharacterPrefab reads this to hide the previous highlight and to switch to the Hand tool
    /// when the selected button is deleted.
    /// </summary>
    public GameObject selectedCharacterButton;

    private void Awake()
    {
        MainEditor.characterBar = this;
    }

    // ------------------------ Buttons -----------------------
    public void AddCharacter(Character inputCharacter)
    {
        GameObject newButton = Instantiate(btnPrefab);
        newButton.transform.parent = btnsParent;
        // Setting parent keeps world scale, so the scale is reset to 1 to fit the button into the
        // layout.
        newButton.transform.localScale = new Vector3(1, 1, 1);  

        // Pixels per unit equals the texture width, so the sprite is one unit wide; for example, a
        // 64-pixel-wide image gives 64 pixels per unit.
        newButton.GetComponent<btn_CharacterPrefab>().image.sprite = Sprite.Create(inputCharacter.texture, new Rect(0, 0, inputCharacter.texture.width, inputCharacter.texture.height), new Vector2(0.5f, 0.5f), inputCharacter.texture.width);
        newButton.GetComponent<btn_CharacterPrefab>().name.text = inputCharacter.Name;

        newButton.GetComponent<btn_CharacterPrefab>().health.text = inputCharacter.health.ToString();
        newButton.GetComponent<btn_CharacterPrefab>().level.text = inputCharacter.level.ToString();
        newButton.GetComponent<btn_CharacterPrefab>().power.text = inputCharacter.power.ToString();

        newButton.GetComponent<Character>().Name = inputCharacter.Name;
        // --------- copy character image to Character/Characterset/ --------------
              try
                {
                    // Overwriting is allowed, so characters sharing a name also share one image
                    // file, and the later copy replaces the earlier one. Any failure is only
                    // logged, and the button is still added.
                    System.IO.File.Copy(inputCharacter.spriteSource, MainEditor.currentProject.CharactersetsURL + "/" + inputCharacter.Name + ".png", true);
                }
              catch
                {
                    Debug.Log("character image already exist. [/" + inputCharacter.Name + ".png]");
                }


        // ------------------------------------------------------------------------
        newButton.GetComponent<Character>().spriteSource = "/" + inputCharacter.Name + ".png";
        newButton.GetComponent<Character>().texture = inputCharacter.texture;

        newButton.GetComponent<Character>().health = inputCharacter.health;
        newButton.GetComponent<Character>().level = inputCharacter.level;
        newButton.GetComponent<Character>().power = inputCharacter.power;

        newButton.GetComponent<Button>().onClick.AddListener(() => 
        {
            MainEditor.mainCursor.SelectCharacter(newButton);
        });



        loadedCharacters.Add(newButton);

        // ---------------------- Save To Characterset File -------------------
        MainEditor.currentCharacterset.characters.Add(newButton.GetComponent<Character>());
        // The whole set is rewritten on every add.
        MainEditor.currentCharacterset.SaveCharacterset();
    }

    // ----------------------------
    public void LoadCharacters()
    {
        // Old buttons are destroyed first so repeated loads do not duplicate them. The set keeps
        // its own Character objects, and each button receives copies of their fields.
        ClearCharactersList();

        MainEditor.currentCharacterset.characters.ForEach( (Character obj) =>
        {
            GameObject loadCharacter = Instantiate(btnPrefab);
            loadCharacter.transform.parent = btnsParent;
            loadCharacter.transform.localScale = new Vector3(1, 1, 1);   
            
            // Button Parametrs
            loadCharacter.GetComponent<Character>().Name = obj.Name;
            loadCharacter.GetComponent<Character>().spriteSource = obj.spriteSource;
            loadCharacter.GetComponent<Character>().texture = obj.texture;
            loadCharacter.GetComponent<Character>().health = obj.health;
            loadCharacter.GetComponent<Character>().level = obj.level;
            loadCharacter.GetComponent<Character>().power = obj.power;
            loadCharacter.GetComponent<btn_CharacterPrefab>().name.text = obj.Name;
            loadCharacter.GetComponent<btn_CharacterPrefab>().image.sprite = Sprite.Create(obj.texture, new Rect(0, 0, obj.texture.width, obj.texture.height), new Vector2(0.5f, 0.5f), obj.texture.width);
           
            loadCharacter.GetComponent<btn_CharacterPrefab>().health.text = obj.health.ToString();
            loadCharacter.GetComponent<btn_CharacterPrefab>().level.text = obj.level.ToString();
            loadCharacter.GetComponent<btn_CharacterPrefab>().power.text = obj.power.ToString();

            // --------- Adding Listener ---------
            loadCharacter.GetComponent<Button>().onClick.AddListener(() =>
            {
                MainEditor.mainCursor.SelectCharacter(loadCharacter);
            });

            // --------- Add to Character List ----------
            loadedCharacters.Add(loadCharacter);

        });


    }
    // ----------------------------
    public void ClearCharactersList()
    {
        // Destroy takes effect at the end of the frame, while the list is emptied at once.
        if (loadedCharacters.Count > 0)
        {
            loadedCharacters.ForEach((GameObject obj) =>
            {
                Destroy(obj);
            });
            loadedCharacters.Clear();
        }
    }



    // ------------ Buttons --------------------------
    public void btn_NewCharacter()
    {
        // This only opens the form; the character is added when Character_CreatePanel.btn_Create
        // succeeds.
        createPanel.SetActive(true);
    }






}
