/*
 * Draws a line grid in the editor around the scene camera, spaced width by height, with Inspector
 * slots for three worlds' tile prefabs, textures and a parent object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Grid : MonoBehaviour {
    [HideInInspector]
    public float width = 1;
    [HideInInspector]
    public float height = 1;

    public GameObject currentTile;
    [Space]
    public List<GameObject> TilesetWorld1;
    public List<GameObject> TilesetWorld2;
    public List<GameObject> TilesetWorld3;

    [Space]
    public List<Texture2D> TilesetWorld1_texture;
    public List<Texture2D> TilesetWorld2_texture;
    public List<Texture2D> TilesetWorld3_texture;

    [Space]
    public GameObject parentOfTiles;

    /// <summary>
    /// Lines cover 400 units above and below and 600 units left and right of the camera, each
    /// floored to a multiple of the cell size so the grid stays fixed in world space. For example,
    /// camera x 10.3 with width 1 starts at -589.7 and draws at -590. Width and height must be
    /// positive or the loops never advance.
    /// </summary>
    private void OnDrawGizmos() {

        Vector3 pos = Camera.current.transform.position;

        //Draw horizontal gizmos
        for (float y = pos.y - 400; y < pos.y + 400; y += height) {
            Gizmos.DrawLine(new Vector3(pos.x - 600, Mathf.Floor(y / height) * height, 0.0f),
                            new Vector3(pos.x + 600, Mathf.Floor(y / height) * height, 0.0f));
        }

        //Draw vertical gizmos
        for (float x = pos.x - 600; x < pos.x + 600; x += width) {
            Gizmos.DrawLine(new Vector3(Mathf.Floor(x / width) * width, pos.y - 400, 0.0f),
                            new Vector3(Mathf.Floor(x / width) * width, pos.y + 400, 0.0f));
        }
    }
}
