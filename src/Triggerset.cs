/*
 * Keeps the project's trigger list and stores it as XML in triggerset.txt inside the project's
 * trigger folder. SaveTriggerset writes one Trigger element per entry. OpenTriggerset rebuilds the
 * list from that file, loads each trigger's image, and then has the trigger bar rebuild its
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using System.IO;


public class Triggerset : MonoBehaviour
{
    public List<Trigger> triggers = new List<Trigger>();

    public void SaveTriggerset()
    {
        XmlDocument xDoc = new XmlDocument();
        XmlDeclaration xmlDeclaration = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        XmlElement rootElement = xDoc.CreateElement("Document");
        // Inserting the declaration before the root puts it first in the saved file.
        xDoc.InsertBefore(xmlDeclaration, xDoc.DocumentElement);
        xDoc.AppendChild(rootElement);


        triggers.ForEach(delegate (Trigger obj)
        {
            var newTrigger = xDoc.CreateElement("Trigger");
            newTrigger.SetAttribute("Name", obj.Name);
            newTrigger.SetAttribute("spriteSource", obj.spriteSource);
            newTrigger.SetAttribute("triggerCode", obj.triggerCode);

            rootElement.AppendChild(newTrigger);
        });

        // Texture and position are not written; the image is found again through spriteSource on
        // load.
        xDoc.Save(MainEditor.currentProject.TriggersetURL + "/triggerset.txt");
    }

    public void OpenTriggerset()
    {
        // Clearing first makes a reopen replace the list rather than append to it.
        if (triggers.Count > 0)
        {
            triggers.Clear();
        }

        if (File.Exists(MainEditor.currentProject.TriggersetURL + "/triggerset.txt"))
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(MainEditor.currentProject.TriggersetURL + "/triggerset.txt");
            // Walks the children of every top-level node; the declaration has none, so only the
            // Trigger elements under Document become triggers.
            foreach (XmlNode xmlnode in xDoc.ChildNodes)
            {
                foreach (XmlNode node in xmlnode.ChildNodes)
                {
                    Trigger newTrigger = new Trigger();
                    newTrigger.Name = node.Attributes["Name"].Value;
                    newTrigger.spriteSource = node.Attributes["spriteSource"].Value;

                    // spriteSource is appended straight to the folder path, so it must start with
                    // "/", as in "/Door.png".
                    WWW www = new WWW("file:///" + MainEditor.currentProject.TriggersetURL + newTrigger.spriteSource);
                    // The texture is read once the request has finished.
                    while (!www.isDone) { }
                    newTrigger.texture = www.texture;
                    www.Dispose();
                    newTrigger.triggerCode = node.Attributes["triggerCode"].Value;

                    triggers.Add(newTrigger);
                }
            }
            MainEditor.triggersetBar.LoadTriggerset();
        }
    }



    void Awake()
    {
        MainEditor.currentTriggerset = this;
    }
}
