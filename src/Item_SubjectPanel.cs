/*
 * Shows and edits the parameters of a subject item. LoadData makes one row per parameter of
 * selectedSubject with the apply and add buttons visible; LoadOneItemData does the same with keys
 * read-only and those buttons hidden. Whether btnApplyToExisting is active records which of the
 * two ran last, and AddNewParam reloads in that same mode. btn_ApplyToExisting copies the selected
 * subject's values into every created item with the same name, matched by num. btn_Close destroys
 * the rows and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Item_SubjectPanel : MonoBehaviour {

	public InputField name;
	public Transform paramsParent;
	public GameObject paramPrefab;
	public GameObject selectedSubject;

	public GameObject btnApplyToExisting;
	public GameObject btnAddNewParam;

	public List<GameObject> loadedParams = new List<GameObject>();

	public void LoadData () {

		// Old rows are destroyed first, so rows don't pile up between loads.
		if(this.loadedParams.Count > 0) {
			ClearParamsList ();
		}

		if(btnApplyToExisting.active == false) {
			btnApplyToExisting.SetActive(true);
			btnAddNewParam.SetActive(true);
		}

		name.text = this.selectedSubject.GetComponent<Item>().itemName;
		foreach (ItemSubject.Params param in this.selectedSubject.GetComponent<Item>().itemSubject.itemParams) {
			GameObject paramRow = Instantiate(paramPrefab);
			// Reparenting keeps the world scale, so the scale is set back to 1.
			paramRow.transform.parent = paramsParent;
			paramRow.transform.localScale = new Vector3 (1, 1, 1);

			paramRow.GetComponent<ItemSubject_paramPrefab>().num = param.num;
			paramRow.GetComponent<ItemSubject_paramPrefab>().IF_key.text = param.key;
			paramRow.GetComponent<ItemSubject_paramPrefab>().IF_value.text = param.value;
		
			this.loadedParams.Add(paramRow);
		}
	}
	public void LoadOneItemData () {
		
		if(this.loadedParams.Count > 0) {
			ClearParamsList ();
		}

		if(btnApplyToExisting.active == true) {
			btnApplyToExisting.SetActive(false);
			btnAddNewParam.SetActive(false);
		}
		
		name.text = this.selectedSubject.GetComponent<Item>().itemName;
		foreach (ItemSubject.Params param in this.selectedSubject.GetComponent<Item>().itemSubject.itemParams) {
			GameObject paramRow = Instantiate(paramPrefab);
			paramRow.transform.parent = paramsParent;
			paramRow.transform.localScale = new Vector3 (1, 1, 1);
			
			paramRow.GetComponent<ItemSubject_paramPrefab>().num = param.num;
			paramRow.GetComponent<ItemSubject_paramPrefab>().IF_key.text = param.key;
			// Keys stay read-only here; only values can be edited for a single item.
			paramRow.GetComponent<ItemSubject_paramPrefab>().IF_key.enabled = false;
			paramRow.GetComponent<ItemSubject_paramPrefab>().IF_value.text = param.value;

			this.loadedParams.Add(paramRow);
		}
	}

	public void btn_ApplyToExisting () {
		foreach (GameObject itemObject in MainEditor.itemsCreated) {
			// Only items of the same name that already have parameters are updated.
			if(itemObject.GetComponent<Item>().itemSubject.itemParams.Count > 0 && itemObject.GetComponent<Item>().itemName == selectedSubject.GetComponent<Item>().itemName) {
				foreach (ItemSubject.Params param in itemObject.GetComponent<Item>().itemSubject.itemParams) {
					// Each param's num indexes the selected subject's list, so nums have to stay
					// below its count. For example, num 2 takes its value from itemParams[2].
					param.value = selectedSubject.GetComponent<Item>().itemSubject.itemParams[param.num].value;
				}
			}
		}
	}

	public void AddNewParam () {
		ItemSubject.Params param = new ItemSubject.Params ();
		// The new param's num is the current count, so it matches its index; the reload then gives
		// it a row.
		param.num = selectedSubject.GetComponent<Item>().itemSubject.itemParams.Count;
		this.selectedSubject.GetComponent<Item>().itemSubject.itemParams.Add (param);
		if (btnApplyToExisting.active) {
			LoadData();
		} else {
			LoadOneItemData();
		}
	}

	public void ClearParamsList () {
		foreach (GameObject param in this.loadedParams) {
			Destroy(param);
		}
		this.loadedParams.Clear();
	}
	
	public void btn_Close () {
		name.text = string.Empty;
		// Destroys the children of paramsParent directly. loadedParams keeps its entries until the
		// next load clears them.
		foreach (Transform child in paramsParent) {
			Destroy (child.gameObject);
		}
		MainEditor.tilesetBar.blockMapPanelItemSubjectPanel.SetActive (false);
		this.gameObject.SetActive (false);
	}
	
	private void Awake () {
		MainEditor.itemSubjectPanel = this;
	}
}
