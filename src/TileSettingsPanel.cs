/*
 * An editor panel that sets the collider type and slipperiness of the current brush. Each collider
 * button shows only its own marker and stores a ColliderTypesCont value, and the toggle picks the
 * slipperiness key and its label. Saving copies both to the brush and the tileset bar, and both
 * Save and Cancel reset the panel to collider type 0 before hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileSettingsPanel : MonoBehaviour
{
    public Text TileNum;
    public Toggle slipperinessToggle;
    public GameObject selectedColliderType0;
    public GameObject selectedColliderType1;
    public GameObject selectedColliderType2;
    public GameObject selectedColliderType3;
    public GameObject selectedColliderType4;
    public GameObject selectedColliderType5;
    public GameObject selectedColliderType6;

    public int ColliderType;
    /// <summary>
    /// This key is what gets stored on the brush. propSlipperinessText is only the label shown in
    /// the tileset bar.
    /// </summary>
    public string propSlipperiness = "NoSlipperiness";
    public string propSlipperinessText;
    public Sprite[] ColliderTypes;

    void Awake()
	{
        MainEditor.tileSettingsPanel = this;
	}

    public void toggleSlipperiness()
    {
        if (slipperinessToggle.isOn)
        {
            propSlipperiness = "Slipperiness";
            propSlipperinessText = "Скользкий";
        }
        else
        {
            propSlipperiness = "NoSlipperiness";
            propSlipperinessText = "Нескользкий";
        }
    }

	public void btn_ColliderType0_Click()
	{
		// UnSelectAll runs first, so exactly one marker is visible after any button click.
		UnSelectAll ();
        selectedColliderType0.SetActive(true);
        ColliderType = (int)ColliderTypesCont.nocollider;
	}
    public void btn_ColliderType1_Click()
    {
		UnSelectAll ();
        selectedColliderType1.SetActive(true);
        ColliderType = (int)ColliderTypesCont.left;
    }
    public void btn_ColliderType2_Click()
    {
        UnSelectAll();
        selectedColliderType2.SetActive(true);
        ColliderType = (int)ColliderTypesCont.right;
    }
    public void btn_ColliderType3_Click()
    {
        UnSelectAll();
        selectedColliderType3.SetActive(true);
        ColliderType = (int)ColliderTypesCont.box;
    }
    public void btn_ColliderType4_Click()
    {
        UnSelectAll();
        selectedColliderType4.SetActive(true);
        ColliderType = (int)ColliderTypesCont.top;
    }
    public void btn_ColliderType5_Click()
    {
        UnSelectAll();
        selectedColliderType5.SetActive(true);
        ColliderType = (int)ColliderTypesCont.water;
    }
    public void btn_ColliderType6_Click()
    {
        UnSelectAll();
        selectedColliderType6.SetActive(true);
        ColliderType = (int)ColliderTypesCont.fire;
    }

    public void btn_Save()
    {
        MainEditor.toolCurrentBrush.currentBrush.colliderType = ColliderType;
        MainEditor.toolCurrentBrush.currentBrush.propSlipperiness = propSlipperiness;
        // ColliderTypes is indexed by the enum's integer value, so its sprites must follow the
        // ColliderTypesCont order and cover every type used here.
        MainEditor.tilesetBar.ColliderTypeImage.sprite = ColliderTypes[ColliderType];
        MainEditor.tilesetBar.propSlipperinessText.text = propSlipperinessText;
        btn_Cancel();
    }
    public void btn_Cancel()
    {
        slipperinessToggle.isOn = false;
        propSlipperinessText = "Нескользкий";
        // Resetting through the button handler also restores the type-0 marker, so the next
        // opening starts on no collider.
        btn_ColliderType0_Click();
        gameObject.SetActive(false);
    }
	private void UnSelectAll()
	{
        selectedColliderType0.SetActive(false);
        selectedColliderType1.SetActive(false);
        selectedColliderType2.SetActive(false);
        selectedColliderType3.SetActive(false);
        selectedColliderType4.SetActive(false);
        selectedColliderType5.SetActive(false);
        selectedColliderType6.SetActive(false);
	}
}
