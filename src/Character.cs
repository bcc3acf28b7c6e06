/*
 * Plain component holding one character's name, sprite path, texture, position and numeric stats.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public string Name;
    public string spriteSource;
    public float posX;
    public float posY;
    public Texture2D texture;

    public float health;
    public float level;
    public float power;
    public bool isGame;

}
