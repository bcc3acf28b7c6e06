/*
 * Collects a new trigger's name, image path and code. Browse loads the image at that path into
 * tTexture. Create needs the name, path and texture to be set; it then hands the trigger to the
 * trigger bar, reports it and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trigger_CreatePanel : MonoBehaviour
{
    public InputField tName;
    public InputField tSpriteSource;
    public InputField tTriggerCode;
    Texture2D tTexture;
    

    public void btn_Browse()
    {
        WWW www = new WWW("file:///" + tSpriteSource.text);
        // The loop blocks until the file request finishes, so tTexture is ready when Browse
        // returns.
        while (!www.isDone) { }
        tTexture = www.texture;
        www.Dispose();
    }

    public void btn_Create()
    {
        if (tName.text.Length > 0 && tSpriteSource.text.Length > 0 && tTexture != null)
        {
            Trigger newTrigger = new Trigger();
            newTrigger.Name = tName.text;
            newTrigger.spriteSource = tSpriteSource.text;
            newTrigger.texture = tTexture;
            newTrigger.triggerCode = tTriggerCode.text;
            MainEditor.triggersetBar.AddTrigger(newTrigger);
            MainEditor.progressBar.ShowMessage("Trigger [" + tName.text + "] создан и добавлен в список!");
            btn_Cancel();
        }
    }

    public void btn_Cancel()
    {
        // Cancel clears the name and path but leaves the code field and the loaded texture as they
        // were.
        tName.text = null;
        tSpriteSource.text = null;
        gameObject.SetActive(false);
    }

    void Awake()
    {
        MainEditor.triggerCreatePanel = this;
    }
}
