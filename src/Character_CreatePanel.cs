/*
 * Form for a new character: Browse loads the image at the typed path into a texture, and Create
 * checks the fields, builds a Character, hands it to the character bar and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character_CreatePanel : MonoBehaviour {

    public InputField cName;
    public InputField cSpriteSource;
    // ===========
    public InputField cHealth;
    public InputField cLevel;
    public InputField cPower;

    private Texture2D cTexture;

    private void Awake()
    {
        MainEditor.characterCreatePanel = this;
    }

    public void btn_Browse()
    {
        WWW www = new WWW("file:///" + cSpriteSource.text);
        while (!www.isDone) { }
        cTexture = www.texture;
        www.Dispose();
    }

    public void btn_Create()
    {
        // Nothing happens unless every text field is filled and Browse has produced a texture; if
        // not, the panel stays open.
        if (cName.text.Length > 0 && cSpriteSource.text.Length > 0 && cTexture != null && cHealth.text.Length > 0 && cLevel.text.Length > 0 && cPower.text.Length > 0 )
        {
            Character newCharacter = new Character();
            newCharacter.Name = cName.text;
            newCharacter.spriteSource = cSpriteSource.text;
            newCharacter.texture = cTexture;
            //-------------------------------
            newCharacter.health = int.Parse(cHealth.text);
            newCharacter.level = int.Parse(cLevel.text);
            newCharacter.power = int.Parse(cPower.text);

            Debug.Log("health = " + cHealth.text + " | level = " + cLevel.text + " | power = " + cPower.text);

            MainEditor.characterBar.AddCharacter(newCharacter);
            MainEditor.progressBar.ShowMessage("Character [" + cName.text + "] создан и добавлен в список!");
            btn_Cancel();
        }
        else
        {
        }
    }

    public void btn_Cancel()
    {
        cName.text = null;
        cSpriteSource.text = null;
       this.gameObject.SetActive(false);
    }
}
