/*
 * Serializable pairing of a language with a font and font size, edited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class AdditionalSettingForLanguage {
    public Languages Language;
    public int FontSize;
	public Font FontFile;
}
