/*
 * Creates a new item from a form. btn_Browse loads the image file named in itemSpriteSource into a
 * texture. SelectType records the type and shows the parameter panel only for Subject.
 * btn_newSubjectParam adds parameter rows. btn_Create refuses a name already in the current
 * itemset; otherwise it builds the item, copies the filled rows for a Subject, hands the item to
 * the item bar, saves the itemset and calls btn_Cancel. btn_Browse has to run before btn_Create,
 * or the item gets the texture loaded last, or none.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item_CreatePanel : MonoBehaviour {

	public InputField itemName;
	public InputField itemSpriteSource;
	public InputField itemTypeTF;
	public MapItems.Types itemType;
	public GameObject SubjectParamsPanel;
	public GameObject SubjectParamsPrefab;
	public Transform SubjectParamsParent;
	public List<GameObject> SubjectParamsList = new List<GameObject>();

	private Texture2D itemTexture;

	public void btn_Browse () {
		// The typed path becomes a file URL, and the empty loop blocks until the read is done, so
		// itemTexture is set when the method returns.
		WWW www = new WWW ("file:///" + itemSpriteSource.text);
		while (!www.isDone) { }
		itemTexture = www.texture;
		www.Dispose ();
	}

	public void btn_Create () {
		// Counts items in the current itemset with the same name; a single match stops creation.
		int haveItem = 0;

		MainEditor.currentItemset.itemset.ForEach (delegate(Item item) {
			if(item.itemName == this.itemName.text) {
				haveItem += 1;
			}
		});

		if(haveItem == 0) {
			Item item = new Item();
			if(itemType == MapItems.Types.Platform) {
				item.itemName = itemName.text;
				item.itemSprite = itemTexture;
				item.itemType = MapItems.Types.Platform;
				item.itemImgSource = itemSpriteSource.text;
				MainEditor.itemBar.AddItem (item);
			}else if(itemType == MapItems.Types.Subject) {
				item.itemName = itemName.text;
				item.itemSprite = itemTexture;
				item.itemType = MapItems.Types.Subject;
				item.itemImgSource = itemSpriteSource.text;
				// Rows with both key and value filled are copied, with their num, into the item's
				// parameters; rows with either one empty are deleted.
				if(SubjectParamsList.Count > 0) {
					// A copy is walked, since deleting a row removes it from the list.
					foreach(GameObject obj in SubjectParamsList.ToArray()) {
						if(obj.GetComponent<ItemSubject_CreatePanel>().param.key == string.Empty || obj.GetComponent<ItemSubject_CreatePanel>().param.value == string.Empty) {
							obj.GetComponent<ItemSubject_CreatePanel>().btn_Delete();
						}
						if(obj.GetComponent<ItemSubject_CreatePanel>().param.key != string.Empty && obj.GetComponent<ItemSubject_CreatePanel>().param.value != string.Empty) {
							ItemSubject.Params param = new ItemSubject.Params();
							param.key = obj.GetComponent<ItemSubject_CreatePanel>().param.key;
							param.value = obj.GetComponent<ItemSubject_CreatePanel>().param.value;
							param.num = obj.GetComponent<ItemSubject_CreatePanel>().param.num;
							item.itemSubject.itemParams.Add(param);
						}
					}
				}
				MainEditor.itemBar.AddItem (item);
			}else if(itemType == MapItems.Types.Decoration) {
				item.itemName = itemName.text;
				item.itemSprite = itemTexture;
				item.itemType = MapItems.Types.Decoration;
				item.itemImgSource = itemSpriteSource.text;
				MainEditor.itemBar.AddItem(item);
			}
			// The message, save and reset run after any of the three branches.
			MainEditor.progressBar.ShowMessage("Item ["+ this.itemName.text +"] создан и добавлен в список!");
			MainEditor.currentItemset.SaveItemset();
			this.btn_Cancel();
		}else {
			MainEditor.progressBar.ShowMessage("Итем с таким названием уже существует в этом проекте!");
		}
	}

	public void btn_Cancel () {
		itemName.text = null;
		itemSpriteSource.text = null;
		itemTypeTF.text = null;
		// The parameter rows go too, so the next item starts with none.
		foreach (GameObject obj in SubjectParamsList.ToArray()) {
			obj.GetComponent<ItemSubject_CreatePanel>().btn_Delete();
		}
		this.gameObject.SetActive (false);
	}

	public void SelectType (MapItems.Types type) {
		itemType = type;
		// The parameter panel belongs to Subject items only, so any other type hides it.
		if(type == MapItems.Types.Subject) {
			this.SubjectParamsPanel.SetActive(true);
		}else {
			this.SubjectParamsPanel.SetActive(false);
		}
	}

	public void btn_newSubjectParam () {
		// The new row's num is the list count before it is added, so rows made in a row are
		// numbered 0, 1, 2.
		GameObject NewParam = Instantiate(SubjectParamsPrefab);
		// Reparenting keeps the world scale, so localScale is set back to 1 to size the row like
		// the parent.
		NewParam.transform.parent = SubjectParamsParent;
		NewParam.transform.localScale = new Vector3 (1, 1, 1);

		NewParam.GetComponent<ItemSubject_CreatePanel>().param.num = SubjectParamsList.Count;

		SubjectParamsList.Add (NewParam);
	}
	 
	private void Awake () {
		MainEditor.itemCreatePanel = this;
	}
}
