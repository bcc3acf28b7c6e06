/*
 * Serializable pairing of a language with a font for UI text, with no size.
 */
using UnityEngine;

[System.Serializable]
public class AdditionalSettingForUIText {
	public Languages Language;
	public Font FontFile;
}
