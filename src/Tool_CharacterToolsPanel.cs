/*
 * Holds the character layer's tool choice: SelectTool records the tool and lights only its
 * highlight object, while each button method also sets the main cursor's sprite. Awake registers
 * the panel in MainEditor so other code can reach it. Update, only while the character layer is
 * current, lets Space hold the Hand tool temporarily.
 */
using UnityEngine;
using UnityEngine.UI; // for button control
using System.Linq;

public class Tool_CharacterToolsPanel : MonoBehaviour
{

	public Character currentCharacter; // we have info about current character

	public characterToolName currentTool;
	
	public GameObject selectedHand;
	public GameObject selectedBrush;
	public GameObject selectedMove; // send player
	public GameObject selectedEraser;

	public Sprite moveSprite;
	public Sprite handSprite;

	/// <summary>
	/// The tool to restore when Space is released.
	/// </summary>
	private characterToolName tempTool;

	void Awake () {
		MainEditor.characterToolsPanel = this;
	}

	/// <summary>
	/// Changes only the highlights and currentTool. The cursor sprite is left to the btn_ methods,
	/// so a switch made by Space does not change it.
	/// </summary>
	public void SelectTool (characterToolName tool) {
		currentTool = tool;
		if (tool == characterToolName.Hand) {
			selectedHand.SetActive (true); 
			selectedBrush.SetActive (false);
			selectedMove.SetActive (false);
			selectedEraser.SetActive (false); 
		} else if (tool == characterToolName.Brush) {
			selectedHand.SetActive (false); 
			selectedBrush.SetActive (true);
			selectedMove.SetActive (false);
			selectedEraser.SetActive (false);
		
		} else if (tool == characterToolName.Move) {
			selectedHand.SetActive (false); 
			selectedBrush.SetActive (false);
			selectedMove.SetActive (true);
			selectedEraser.SetActive (false);
		}
		else if (tool == characterToolName.Eraser) {
			selectedHand.SetActive (false); 
			selectedBrush.SetActive (false);
			selectedMove.SetActive (false);
			selectedEraser.SetActive (true);
		}
	}

	public void btn_Hand() {
		SelectTool(characterToolName.Hand);
		// next need change sprite
		MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = handSprite;

	}
	/// <summary>
	/// Without a current character, the cursor keeps its previous sprite. Using the texture width
	/// as pixels per unit makes the sprite one world unit wide; for example, a 64×128 texture gives
	/// a 1×2 unit sprite.
	/// </summary>
	public void btn_Brush() {
		SelectTool (characterToolName.Brush);

		// create sprite for cursor from full image
		if (currentCharacter != null) {
			// create sprite from texture
			MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = Sprite.Create (
				currentCharacter.texture,
				new Rect (0, 0, currentCharacter.texture.width, currentCharacter.texture.height),
				new Vector2 (0.5f, 0.5f),currentCharacter.texture.width);
		}

	}

	public void btn_Move() {
		SelectTool(characterToolName.Move);

		// next need change sprite
		MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;

	}

	public void btn_Eraser() {
		SelectTool(characterToolName.Eraser);

		// next need change sprite
		MainEditor.mainCursor.GetComponent<SpriteRenderer>().sprite = moveSprite;
	}

	/// <summary>
	/// Example: with Brush chosen, GetKey is already true in the frame Space goes down, so Brush is
	/// stored and Hand is selected. On release GetKey is false, and GetKeyUp restores Brush.
	/// </summary>
	void Update() {
		if (MainEditor.CurrentLayer == MainEditor.Layers.Character) {
			// Space pressed with Hand already chosen keeps Hand on release.
			if (Input.GetKeyDown (KeyCode.Space) && currentTool == characterToolName.Hand) {
				tempTool = currentTool;
			}
			if (Input.GetKey (KeyCode.Space) && currentTool != characterToolName.Hand) {
				tempTool = currentTool;
				SelectTool (characterToolName.Hand);
			}
			if (Input.GetKeyUp (KeyCode.Space) && currentTool == characterToolName.Hand) {
				SelectTool (tempTool);
			}
		}
	}
}
