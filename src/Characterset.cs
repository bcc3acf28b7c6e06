/*
 * Keeps the project's list of characters and stores it as XML in characterset.txt under the
 * project's characterset folder. Characterset_Bar adds entries and calls SaveCharacterset after
 * each change. OpenCharacterset rebuilds the list from the file, loads each sprite, then has the
 * bar rebuild its buttons. Awake registers this instance in MainEditor.currentCharacterset, which
 * SaveCharacterset reads its list from.
 */
using UnityEngine;

public class Characterset : MonoBehaviour {

    public System.Collections.Generic.List<Character> characters = new System.Collections.Generic.List<Character>();

    private void Awake()
    {
        MainEditor.currentCharacterset = this;
    }

// ======================== S A V E ==============================
    public void SaveCharacterset()
    {
        // Writes a Document root with one Character element per entry. Only the name, the sprite
        // path and the three stats are saved; position and texture are not.
        System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
        System.Xml.XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        System.Xml.XmlElement rootElement = xDoc.CreateElement("Document");
        xDoc.InsertBefore(xDecl, xDoc.DocumentElement);
        //-----------
        xDoc.AppendChild(rootElement);

        // ---------- Character element Create -------
        MainEditor.currentCharacterset.characters.ForEach( (Character obj) => 
        {
            System.Xml.XmlElement characterElement = xDoc.CreateElement("Character");

            characterElement.SetAttribute("Name", obj.Name);
            characterElement.SetAttribute("spriteSource", obj.spriteSource);

            // A whole float such as 25 is written as "25", which the loader's int.Parse reads
            // back.
            characterElement.SetAttribute("health", obj.health.ToString());
            characterElement.SetAttribute("level", obj.level.ToString());
            characterElement.SetAttribute("power", obj.power.ToString());

            rootElement.AppendChild(characterElement);
        }
        );
        // -------------------------------------------
        xDoc.Save(MainEditor.currentProject.CharactersetsURL + "/characterset.txt");
    }

// ========================== L O A D =============================    
    public void OpenCharacterset()
    {
        // Without the file, the current list and buttons are left as they are.
        if ( System.IO.File.Exists(MainEditor.currentProject.CharactersetsURL + "/characterset.txt"))
        {
            if ( characters.Count > 0 )
            {
                characters.Clear();
            }

            // ===================
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(MainEditor.currentProject.CharactersetsURL + "/characterset.txt");
            //---------
            System.Xml.XmlNodeList nodeList;
            // The document's top-level nodes are the declaration and the Document root. The
            // declaration has no children, so the inner loop only visits the Character elements.
            nodeList = xDoc.ChildNodes;

            foreach (System.Xml.XmlNode node in nodeList)
            {
                foreach (System.Xml.XmlNode childNode in node.ChildNodes)
                {
                    Character newCharacter = new Character();

                    // Each element must carry all five attributes; a missing one makes the indexer
                    // return null, and .Value then throws.
                    newCharacter.Name = childNode.Attributes["Name"].Value;
                    newCharacter.spriteSource = childNode.Attributes["spriteSource"].Value;
                    // Characterset_Bar stores spriteSource as "/Name.png", so appending it to the
                    // folder path forms the image's file path.
                    WWW www = new WWW("file:///" + MainEditor.currentProject.CharactersetsURL + newCharacter.spriteSource);
                    while (!www.isDone) { }
                    newCharacter.texture = www.texture;
                    www.Dispose();
                    
                    newCharacter.health = int.Parse(childNode.Attributes["health"].Value);
                    newCharacter.level = int.Parse(childNode.Attributes["level"].Value);
                    newCharacter.power = int.Parse(childNode.Attributes["power"].Value);

                    characters.Add(newCharacter);
                }
            }
            // ------ Show Loaded characters ------
            if (characters.Count > 0) 
            {
                MainEditor.characterBar.LoadCharacters();
            }
        }
    }
}
