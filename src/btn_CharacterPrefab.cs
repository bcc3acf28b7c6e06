/*
 * Button for one character in the character bar. Select moves the highlight here, and Delete
 * removes the character, rebuilds the saved set from the remaining buttons and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class btn_CharacterPrefab : MonoBehaviour {

    public Text name;
    public Text health;
    public Text level;
    public Text power;
    public Image image;
        
    public GameObject selected;

    public void Select()
    {
        // Only the highlight changes; selectedCharacterButton is not set here.
        if (MainEditor.characterBar.selectedCharacterButton != null)
        {
            MainEditor.characterBar.selectedCharacterButton.gameObject.GetComponent<btn_CharacterPrefab>().selected.SetActive(false);
        }

        selected.SetActive(true);
    }

    public void btn_Delete()
    {
        MainEditor.characterBar.loadedCharacters.Remove(this.gameObject);

        if (MainEditor.characterBar.selectedCharacterButton == this.gameObject)
        {
            MainEditor.characterToolsPanel.btn_Hand();
        }

        Destroy(this.gameObject);

        // ================== Обновить список персонажей в наборе ===========================
        MainEditor.currentCharacterset.characters.Clear();
        // Rebuilding from the buttons also replaces the set's own objects, created by a file load,
        // with the buttons' components.
        MainEditor.characterBar.loadedCharacters.ForEach((GameObject obj) => {
            MainEditor.currentCharacterset.characters.Add(obj.GetComponent<Character>());
        });
        MainEditor.currentCharacterset.SaveCharacterset();
    }
}
