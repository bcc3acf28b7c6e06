using UnityEngine;

/// <summary>
/// The loaded set of characters for the current project, saved as XML to characterset.txt in the
/// project's characterset folder.
/// </summary>
public class Characterset : MonoBehaviour {

    public System.Collections.Generic.List<Character> characters = new System.Collections.Generic.List<Character>();

    private void Awake()
    {
        MainEditor.currentCharacterset = this;
    }

// ======================== S A V E ==============================
    public void SaveCharacterset()
    {
        System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
        System.Xml.XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        System.Xml.XmlElement rootElement = xDoc.CreateElement("Document");
        // The declaration goes before the root element, which is still null here, so it becomes
        // the first node.
        xDoc.InsertBefore(xDecl, xDoc.DocumentElement);
        //-----------
        xDoc.AppendChild(rootElement);

        // ---------- Character element Create -------
        MainEditor.currentCharacterset.characters.ForEach( (Character obj) => 
        {
            System.Xml.XmlElement tile_el = xDoc.CreateElement("Character");

            tile_el.SetAttribute("Name", obj.Name);
            tile_el.SetAttribute("spriteSource", obj.spriteSource);

            tile_el.SetAttribute("health", obj.health.ToString());
            tile_el.SetAttribute("level", obj.level.ToString());
            tile_el.SetAttribute("power", obj.power.ToString());

            rootElement.AppendChild(tile_el);
        }
        );
        // -------------------------------------------
        xDoc.Save(MainEditor.currentProject.CharactersetsURL + "/characterset.txt");
    }

// ========================== L O A D =============================    
    public void OpenCharacterset()
    {
        if ( System.IO.File.Exists(MainEditor.currentProject.CharactersetsURL + "/characterset.txt"))
        {
            if ( characters.Count > 0 )
            {
                // The list is emptied so a reload does not duplicate characters.
                characters.Clear();
            }

            // ===================
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            // No resolver, so external entities and DTDs in the file are not fetched.
            xDoc.XmlResolver = null;
            xDoc.Load(MainEditor.currentProject.CharactersetsURL + "/characterset.txt");
            //---------
            System.Xml.XmlNodeList nodeList;
            nodeList = xDoc.ChildNodes;

            foreach (System.Xml.XmlNode node in nodeList)
            {
                // Reads children of each top level node; each is read as a Character, and a
                // missing attribute throws.
                foreach (System.Xml.XmlNode Child_node in node.ChildNodes)
                {
                    Character newCharater = new Character();

                    newCharater.Name = Child_node.Attributes["Name"].Value;
                    newCharater.spriteSource = Child_node.Attributes["spriteSource"].Value;
                    // spriteSource is stored relative, starting with "/", so it is joined to the
                    // characterset folder.
                    WWW www = new WWW("file:///" + MainEditor.currentProject.CharactersetsURL + newCharater.spriteSource);
                    while (!www.isDone) { }
                    newCharater.texture = www.texture;
                    www.Dispose();
                    
                    // Stats are parsed as integers, so a saved value such as 2.5 would throw here.
                    newCharater.health = int.Parse(Child_node.Attributes["health"].Value);
                    newCharater.level = int.Parse(Child_node.Attributes["level"].Value);
                    newCharater.power = int.Parse(Child_node.Attributes["power"].Value);

                    characters.Add(newCharater);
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
