/*
 * Edits and previews the waypoint path of a platform item. LoadItemParams rebuilds one button per
 * waypoint of the selected item's ItemPlatform and sets the loop, reverse and start-on-touch
 * toggles from its flags, and the toggle handlers write the flags back as 1 or 0.
 * btn_AddNewItemParam inserts a waypoint after the selected one, renumbers every waypoint and
 * reloads. Play and SpeedPlay put the item on waypoint 0 and set playing. Update then calls
 * Playing each frame to move the item toward nextPos, wait where a waypoint has a pause, and at
 * the end either return to waypoint 0 or walk back. btn_StopPlay_Click ends playback and puts the
 * item on the selected waypoint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Item_ParamsPanel : MonoBehaviour {

	public Text titleText;
	public Transform parentOfPlatformParamsPrefabs;
	public GameObject paramsPlatformPanel;
	public GameObject paramsPlatformPrefab;
	public GameObject blockPlatformPanel;
	public List<GameObject> platformParamsItems;
	public PlatformParamButton selectedParam;
	public int selectedParamNum;
	public GameObject selectedItem;
	public Toggle toggleLoop;
	public Toggle toggleReverse;
	public Toggle toggleStartOnTouch;
	
	/// <summary>
	/// Writes the position into the selected button's fields and into the waypoint whose index is
	/// the number shown on that button, so that number has to match the waypoint's index in
	/// itemParams.
	/// </summary>
	public void SetItemPlatformParam (float xPos, float yPos) {
		selectedParam.IF_xPos.text = xPos.ToString ();
		selectedParam.IF_yPos.text = yPos.ToString ();

		selectedItem.GetComponent<ItemPlatform>().itemParams [int.Parse (selectedParam.itemNum.text)].xPos = xPos;
		selectedItem.GetComponent<ItemPlatform>().itemParams [int.Parse (selectedParam.itemNum.text)].yPos = yPos;
	}

	/// <summary>
	/// Inserts after the selected waypoint by growing the list by one and shifting later entries
	/// up. Example: three waypoints with button 1 selected give newPointNumber 2; the list grows to
	/// four; i=3 copies [2] into [3]; i=2 finds [1] equal to [1] and puts a new waypoint at the
	/// item's position in [2]. The result is 0, 1, new, old 2, and the new one becomes
	/// selectedParamNum.
	/// </summary>
	public void btn_AddNewItemParam () {
		int newPointNumber = 0;
		if(selectedParam != null) {
			newPointNumber = int.Parse (selectedParam.itemNum.text) + 1;

			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams.Add(new ItemPlatform.Params(this.platformParamsItems.Count, 0, 0, 1, 0));

			for(int i=this.platformParamsItems.Count; i>=newPointNumber; i--) {
				if(MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[i - 1] != MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[newPointNumber - 1]) {
					MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[i] = MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[i - 1];
				}else {
					MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams[newPointNumber] = new ItemPlatform.Params(newPointNumber, this.selectedItem.transform.localPosition.x, this.selectedItem.transform.localPosition.y, 0, 0);
					this.selectedParamNum = newPointNumber;
				}
			}

		}else {

			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams.Add(new ItemPlatform.Params(newPointNumber, this.selectedItem.transform.localPosition.x, this.selectedItem.transform.localPosition.y, 1, 0));
			this.selectedParamNum = newPointNumber;

		}
		// Renumbering runs before the reload so that every button's number equals its index again.
		CountedNumberingPlatformParamsButtons();
		this.LoadItemParams(this.selectedItem);
	}

	public void Toggle_Loop () {
		// Loop and reverse exclude each other. Turning one on clears the other toggle before the
		// flag is stored as 1 or 0; turning one off leaves the other as it is.
		if(toggleLoop.isOn == true && toggleReverse.isOn == true) {
			toggleReverse.isOn = false;
		}

		if(toggleLoop.isOn == true) {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().loop = 1;
		}else {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().loop = 0;
		}
	}

	public void Toggle_Reverse () {
		if(toggleReverse.isOn == true && toggleLoop.isOn == true) {
			toggleLoop.isOn = false;
		}

		if(toggleReverse.isOn == true) {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().reverse = 1;
		}else {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().reverse = 0;
		}
	}

	public void Toggle_StartOnTouch () {
		if(toggleStartOnTouch.isOn == true) {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().startOnTouch = 1;
		}else {
			MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().startOnTouch = 0;
		}
	}

	/// <summary>
	/// Update drives Playing only while this is true.
	/// </summary>
	private bool playing = false;

	private bool isSpeedPlaying = false;
	/// <summary>
	/// currentPos is the index of the waypoint reached last, and nextPos is the index of the one
	/// being approached.
	/// </summary>
	private int currentPos = 0;
	private int nextPos = 1;
	/// <summary>
	/// True while the item returns from the last waypoint to waypoint 0.
	/// </summary>
	private bool isLastStep = false;
	/// <summary>
	/// True while the item walks back down the list in reverse mode.
	/// </summary>
	private bool goReverse = false;

	/// <summary>
	/// Seconds left in the running pause; 0 means no pause has been loaded.
	/// </summary>
	private float tmpTimerValue;
	private bool paused = false;



	/// <summary>
	/// Starts at waypoint 0 with nextPos 1, so the path needs at least two waypoints because
	/// Playing reads itemParams[1]. blockPlatformPanel stays shown while playing.
	/// </summary>
	public void btn_Play_Click () {
		blockPlatformPanel.SetActive (true);
		nextPos = 1;
		currentPos = 0;
		selectedItem.transform.localPosition = new Vector3 (selectedItem.GetComponent<ItemPlatform> ().itemParams[0].xPos, selectedItem.GetComponent<ItemPlatform> ().itemParams[0].yPos, selectedItem.transform.localPosition.z);
		isSpeedPlaying = false;
		playing = true;
	}

	/// <summary>
	/// Same start as Play, but GetSpeed doubles every step.
	/// </summary>
	public void btn_SpeedPlay_Click () {
		blockPlatformPanel.SetActive (true);
		nextPos = 1;
		currentPos = 0;
		selectedItem.transform.localPosition = new Vector3 (selectedItem.GetComponent<ItemPlatform> ().itemParams[0].xPos, selectedItem.GetComponent<ItemPlatform> ().itemParams[0].yPos, selectedItem.transform.localPosition.z);
		isSpeedPlaying = true;
		playing = true;
	}

	public void btn_StopPlay_Click () {
		blockPlatformPanel.SetActive (false);
		// Clears any pause still counting down, so the next run doesn't resume it.
		tmpTimerValue = 0;
		playing = false;
		// A stop during the return to waypoint 0 ends that phase too, so the next Play runs the path.
		isLastStep = false;

		// The item goes back to the selected waypoint as typed in its button fields, or to
		// waypoint 0 when no button is selected.
		if(selectedParam != null) {
			selectedParam.GetComponent<PlatformParamButton>().Select();
			selectedItem.transform.localPosition = new Vector3 (float.Parse (selectedParam.IF_xPos.text), float.Parse (selectedParam.IF_yPos.text), selectedItem.transform.localPosition.z);
		}else {
			this.platformParamsItems [0].GetComponent<PlatformParamButton>().Select();
			selectedItem.transform.localPosition = new Vector3 (selectedItem.GetComponent<ItemPlatform> ().itemParams[0].xPos, selectedItem.GetComponent<ItemPlatform> ().itemParams[0].yPos, selectedItem.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// For items not of type Platform, only the old buttons are cleared. Buttons are made in
	/// itemParams order. The one whose number equals selectedParamNum is selected, and -1 selects
	/// none.
	/// </summary>
	public void LoadItemParams (GameObject itemObj) {


		ClearPlatformParamsItems ();
		if(itemObj.GetComponent<Item>().itemType == MapItems.Types.Platform) {
			titleText.text = "Параметры платформы";
			this.paramsPlatformPanel.SetActive(true);
			this.selectedItem = itemObj;

				if(itemObj.GetComponent<ItemPlatform>().loop == 1) {
					toggleLoop.isOn = true;
				}else {
					toggleLoop.isOn = false;
				}

				if(itemObj.GetComponent<ItemPlatform>().reverse == 1) {
					toggleReverse.isOn = true;
				}else {
					toggleReverse.isOn = false;
				}

				if(itemObj.GetComponent<ItemPlatform>().startOnTouch == 1) {
					toggleStartOnTouch.isOn = true;
				}else {
					toggleStartOnTouch.isOn = false;
				}

			if(itemObj.GetComponent<ItemPlatform>().itemParams.Count > 0) {

				foreach (ItemPlatform.Params param in itemObj.GetComponent<ItemPlatform>().itemParams) {
					GameObject ParamButton = Instantiate(paramsPlatformPrefab);
					// Reparenting keeps the world scale, so the scale is set back to 1.
					ParamButton.transform.parent = parentOfPlatformParamsPrefabs;
					ParamButton.transform.localScale = new Vector3(1, 1, 1);

					ParamButton.GetComponent<PlatformParamButton>().LoadData(param);

					platformParamsItems.Add (ParamButton);
				}

				if(selectedParamNum != -1) {
					foreach (GameObject obj in platformParamsItems) {
						if(selectedParamNum == int.Parse(obj.GetComponent<PlatformParamButton>().itemNum.text)){
							obj.GetComponent<PlatformParamButton>().Select();
						}
					}
				}
			}
		}
	}

	public void btn_CloseParamsPanel () {

		// Stops playback first, so the item is back on a waypoint before the panel hides.
		if(playing) {
			btn_StopPlay_Click();
		}

		this.gameObject.SetActive (false);
		MainEditor.tilesetBar.blockMapPanelItemParamsPanel.SetActive (false);
	}

	public void ClearPlatformParamsItems () {
		// Destroys the old waypoint buttons before new ones are made, so buttons don't pile up
		// between loads. The toggles are left to LoadItemParams: a change here would store its
		// flag on the item still selected.
		platformParamsItems.ForEach (delegate(GameObject obj) {
			Destroy (obj);
		});
		platformParamsItems.Clear ();
	}

	/// <summary>
	/// Sets each waypoint's num to its index; after the insert in the example above, nums 0, 1, 2,
	/// 2 become 0, 1, 2, 3.
	/// </summary>
	public void CountedNumberingPlatformParamsButtons () {
		int num = 0;
		MainEditor.itemParamsPanel.selectedItem.GetComponent<ItemPlatform>().itemParams.ForEach (delegate(ItemPlatform.Params param) {
			param.num = num;
			num += 1;
		});
	}

	private void HideAllParamsPanels () {
		paramsPlatformPanel.SetActive (false);
	}

	/// <summary>
	/// Gives this frame's step toward nextPos: deltaTime by default, or speedValue / 5 × deltaTime
	/// when that waypoint's speed is nonzero, doubled in speed play. Example: speedValue 10 at 60
	/// frames per second gives 2 × 1/60 ≈ 0.033 units a frame, or 0.067 in speed play.
	/// </summary>
	private float GetSpeed () {
		float speed = Time.deltaTime;
		if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].speedValue != 0) {
			speed = this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].speedValue / 5 * Time.deltaTime;
		}
		if (isSpeedPlaying) {
			speed = speed * 2;
		}
		return speed;
	}

	/// <summary>
	/// Called each frame once the last waypoint is reached without reverse. It moves toward
	/// waypoint 0, and on arrival stops; with loop on, it then restarts in the same mode, normal or
	/// speed.
	/// </summary>
	private void isLastStep_goToStart () {
		this.isLastStep = true;
		if (toggleLoop.isOn == false) {
			float speed = GetSpeed ();
			// A Lerp factor of step / distance moves the item exactly step units. Once the step
			// covers the distance, the factor reaches 1 or more (infinite at distance 0), and
			// Vector3.Lerp clamps it, landing exactly on the target. The equality checks below
			// depend on this.
			float calc = speed / Vector3.Distance (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos, this.selectedItem.transform.localPosition.z));
			this.selectedItem.transform.localPosition = Vector3.Lerp (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos, selectedItem.transform.localPosition.z), calc);

			if (this.selectedItem.transform.localPosition.x == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos) {
				if (this.selectedItem.transform.localPosition.y == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos) {
					this.isLastStep = false;
					this.btn_StopPlay_Click ();
				}
			}
		} else {
			float speed = GetSpeed ();
			float calc = speed / Vector3.Distance (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos, this.selectedItem.transform.localPosition.z));
			this.selectedItem.transform.localPosition = Vector3.Lerp (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos, this.selectedItem.transform.localPosition.z), calc);
			
			if (selectedItem.transform.localPosition.x == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos) {
				if (this.selectedItem.transform.localPosition.y == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos) {
					this.btn_StopPlay_Click ();
					this.isLastStep = false;
					if(this.isSpeedPlaying == false) {
						this.btn_Play_Click ();
					}else {
						this.btn_SpeedPlay_Click ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Steps both indexes back by one, so the item heads to the earlier waypoint. Example with
	/// waypoints 0, 1, 2: arriving at 2 sets currentPos 1 and nextPos 1; arriving at 1 sets 0 and
	/// 0; arriving at 0 sets currentPos -1, which ends the walk back with nextPos left at 0. The
	/// next arrival check then sets currentPos 0 and nextPos 1, so the path runs forward again.
	/// </summary>
	private void GoReverse () {
		this.goReverse = true;
		this.currentPos -= 1;
		if (currentPos != -1) {
			this.nextPos -= 1;
		} else if (currentPos == -1) {
			this.goReverse = false;
		}
	}

	/// <summary>
	/// Counts a pause down across frames. The first call with a positive Value loads it into
	/// tmpTimerValue, and each call subtracts deltaTime until paused clears at 0. Because a nonzero
	/// timer isn't reloaded, the remainder that Playing passes back keeps counting down; a
	/// 1.5-second pause at 60 frames per second lasts about 90 frames.
	/// </summary>
	private void PauseIn (float Value) {
		if (Value > 0) {
			this.paused = true;
			if (this.tmpTimerValue == 0) {
				this.tmpTimerValue = Value;
			}
			this.tmpTimerValue -= Time.deltaTime;
			if (this.tmpTimerValue <= 0) {
				this.paused = false;
				this.tmpTimerValue = 0;
			}
		} else {
			this.paused = false;
			this.tmpTimerValue = 0;
		}
	}

	private void Playing () {
		if (this.paused == false) {
			if (this.isLastStep == false) {
				// Waypoint 0's pause applies only while the item sits on it with currentPos still
				// 0.
				if (this.selectedItem.transform.localPosition.x == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].xPos) {
					if (this.selectedItem.transform.localPosition.y == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].yPos && this.currentPos == 0) {
						if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].pauseValue > 0) {
							this.PauseIn (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [0].pauseValue);
						}
					}
				}

				// Arrival is tested by exact float equality, which works because the Lerp below
				// lands exactly on the target.
				if (this.selectedItem.transform.localPosition.x == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].xPos) {
					if (this.selectedItem.transform.localPosition.y == this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].yPos) {
						if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].pauseValue != 0) {
							this.PauseIn (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].pauseValue);
						}
						// Without reverse, each arrival advances currentPos, and nextPos stops at
						// the last index. With three waypoints, arriving at 1 gives 1 and 2, and
						// arriving at 2 gives currentPos 2, which hands over to
						// isLastStep_goToStart.
						if (this.toggleReverse.isOn == false) {
							this.currentPos += 1;
							if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams.Count - 1 != currentPos) {
								this.nextPos += 1;
							}
							if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams.Count - 1 == currentPos) {
								this.isLastStep_goToStart ();
							}
						} else {
							// With reverse, the forward run ends at the last waypoint, and
							// GoReverse takes over until the item gets back to waypoint 0.
							if (this.goReverse == false) {
								this.currentPos += 1;
								if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams.Count - 1 != currentPos) {
									this.nextPos += 1;
								} else if (this.selectedItem.GetComponent<ItemPlatform> ().itemParams.Count - 1 == currentPos) {
									this.GoReverse ();
								}
							} else {
								this.GoReverse ();
							}
						}
					}
				}
				float speed = GetSpeed ();
				float calc = speed / Vector3.Distance (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].yPos, this.selectedItem.transform.localPosition.z));
				this.selectedItem.transform.localPosition = Vector3.Lerp (this.selectedItem.transform.localPosition, new Vector3 (this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].xPos, this.selectedItem.GetComponent<ItemPlatform> ().itemParams [this.nextPos].yPos, this.selectedItem.transform.localPosition.z), calc);
			} else {
				this.isLastStep_goToStart ();
			}
		}else {
			Debug.Log("pause = " +this.tmpTimerValue);
			this.PauseIn (this.tmpTimerValue);
		}
	}

	void Update () {
		if (this.playing == true) {
			this.Playing ();
		}
	}

	private void Awake () {
		MainEditor.itemParamsPanel = this;
	}
}
