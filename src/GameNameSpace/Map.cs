using System.Collections.Generic;
using UnityEngine;

namespace GameNameSpace
{
	public class Map: MonoBehaviour
	{
        public string LevelURI;
        public TileMap tileMap;
        public List<GameObject> tilesObjects = new List<GameObject>();

        public void LoadMap()
        {

        }

        void Start()
        {
            // Returns an empty string when "LevelURI" has never been set.
            LevelURI = PlayerPrefs.GetString("LevelURI");
            LoadMap();
        }

        void Awake()
        {
            // Registered in Awake so other scripts can reach the map in their Start.
            MainGame.currentMap = this;
        }
    }
}
