/*
 * Data for one trigger: its name, image path, code text, texture and position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trigger : MonoBehaviour
{
    public string Name;
    public string spriteSource;
    public string triggerCode;
    public Texture2D texture;

    public float posX;
    public float posY;

}
