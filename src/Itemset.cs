/*
 * Keeps the current project's list of Item components and stores it as XML in ItemsetURL +
 * "/itemset.txt", with copies of the item images in an Images folder beside it. SaveItemset writes
 * every listed item and copies in any image not yet under the project. OpenItemset reads the file
 * back and hands each item to the item bar's AddItem, which adds it to itemset and saves again.
 * ClearItemsetList empties the list and destroys this object's child objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.SceneManagement;

public class Itemset : MonoBehaviour {

    public List<Item> itemset = new List<Item>();

    public void ClearItemsetList()
    {
        try
        {
            itemset.Clear();

            // Destroy is deferred until the end of the frame, so childCount stays the same while
            // the loop runs and every index still points at a child.
            for (int i = 0; i <= transform.childCount - 1; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
        catch
        {
            Debug.Log("itemset list = null!");
        }
    }

    public void SaveItemset()
    {
        // The saved layout is a Document element holding one Itemset element, with an item element
        // per entry carrying name, imgSource and type attributes, plus param children for Subject
        // items.
        string filePath = MainEditor.currentProject.ItemsetURL + "/itemset.txt";
        XmlDocument XmlFile = new XmlDocument();
        XmlDeclaration XmlDec = XmlFile.CreateXmlDeclaration("1.0", "utf-8", null);
        XmlElement Document = XmlFile.CreateElement("Document");
        // DocumentElement is still null here, so the declaration is inserted as the last child,
        // which leaves it in front of Document once Document is appended.
        XmlFile.InsertBefore(XmlDec, XmlFile.DocumentElement);
        XmlFile.AppendChild(Document);

        XmlElement itemsetElement = XmlFile.CreateElement("Itemset");

        foreach (Item item in itemset)
        {
            XmlElement itemElement = XmlFile.CreateElement("item");

            if (!System.IO.Directory.Exists(MainEditor.currentProject.ItemsetURL + "/Images"))
            {
                System.IO.Directory.CreateDirectory(MainEditor.currentProject.ItemsetURL + "/Images");
            }

            // An item whose source is already the project-relative path is not copied again; a new
            // item's image replaces any file left under its name.
            if (item.itemImgSource != "/Images/" + item.itemName + ".png"){

                // For example an item named Rock with source C:/art/rock.png is copied to
                // ItemsetURL/Images/Rock.png and its source becomes /Images/Rock.png, so later
                // saves skip the copy; items with the same name share one file.
                System.IO.File.Copy(item.itemImgSource, MainEditor.currentProject.ItemsetURL + "/Images/" + item.itemName + ".png", true);

                item.itemImgSource = "/Images/" + item.itemName + ".png";
            }

            itemElement.SetAttribute("name", item.itemName);

            itemElement.SetAttribute("imgSource", item.itemImgSource);

            itemElement.SetAttribute("type", item.itemType.ToString());

            if (item.itemType == MapItems.Types.Subject)
            {
                foreach (ItemSubject.Params p in item.itemSubject.itemParams)
                {
                    XmlElement paramElement = XmlFile.CreateElement("param");
                    paramElement.SetAttribute("key", p.key);
                    paramElement.SetAttribute("value", p.value);
                    paramElement.SetAttribute("num", p.num.ToString());

                    itemElement.AppendChild(paramElement);
                }
            }

            itemsetElement.AppendChild(itemElement);
        }

       Document.AppendChild(itemsetElement);

        Debug.Log(XmlFile.OuterXml);
        
        if (System.IO.File.Exists(filePath)) System.IO.File.Delete(filePath);
        XmlFile.Save(filePath);
    }
    
    public void OpenItemset()
    {
        if (System.IO.File.Exists(MainEditor.currentProject.ItemsetURL + "/itemset.txt")){
            string filePath = MainEditor.currentProject.ItemsetURL + "/itemset.txt";

            XmlDocument XmlFile = new XmlDocument();
            XmlFile.Load(filePath);

            XmlNodeList Document = XmlFile.ChildNodes;

            // The outer loop also visits the XML declaration, which has no children; a file laid
            // out as SaveItemset writes it yields one Item per item element.
            foreach (XmlNode doc in Document)
            {   
                foreach (XmlNode itemsetNode in doc.ChildNodes)
                {
                    foreach (XmlNode itemNode in itemsetNode.ChildNodes) {

                        Item loadedItem = new Item();

                        loadedItem.itemName = itemNode.Attributes["name"].Value;
                        loadedItem.itemImgSource = itemNode.Attributes["imgSource"].Value;

                        string type = itemNode.Attributes["type"].Value;

                        // The type is matched by comparing against each enum name's ToString; a
                        // string matching none of the three leaves itemType as the new Item set
                        // it.
                        if (type == MapItems.Types.Platform.ToString())
                        {
                            loadedItem.itemType = MapItems.Types.Platform;
                        }
                        else if(type == MapItems.Types.Decoration.ToString())
                        {
                            loadedItem.itemType = MapItems.Types.Decoration;
                        }
                        else if (type == MapItems.Types.Subject.ToString())
                        {
                            loadedItem.itemType = MapItems.Types.Subject;
                        }

                        if (loadedItem.itemType == MapItems.Types.Subject)
                        {
                            foreach (XmlNode paramNode in itemNode.ChildNodes)
                            {
                                ItemSubject.Params p = new ItemSubject.Params();

                                p.key = paramNode.Attributes["key"].Value;
                                p.value = paramNode.Attributes["value"].Value;
                                p.num = int.Parse(paramNode.Attributes["num"].Value);

                                loadedItem.itemSubject.itemParams.Add(p);
                            }
                        }
                        // The items list view is opened before AddItem and the tile list restored
                        // after it, once per item; since AddItem also saves, itemset.txt is
                        // rewritten for each loaded item.
                        MainEditor.tilesetBar.btn_ItemsList();
                        MainEditor.itemBar.AddItem(loadedItem);
                        MainEditor.tilesetBar.btn_TilesList();
                    }
                }
            }

            Debug.Log("OPEN: " + XmlFile.OuterXml);
        }
    }
}
