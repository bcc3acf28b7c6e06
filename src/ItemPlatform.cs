/*
 * Data for a moving platform: loop, reverse and start-on-touch flags held as ints, plus an ordered
 * list of numbered waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPlatform : MonoBehaviour {

    public int loop;
    public int reverse;
    public int startOnTouch;

    public List<Params> itemParams = new List<Params>();

    public class Params
    {
        public int num;
        public float xPos;
        public float yPos;
        public float speedValue;
        public float pauseValue;

        /// <summary>
        /// Every argument defaults to 0, so new Params() is waypoint 0 at the origin with no speed
        /// and no pause.
        /// </summary>
        public Params(int n = 0,float x = 0,float y = 0,float speed = 0, float pause = 0)
        {
            num = n;
            xPos = x;
            yPos = y;
            speedValue = speed;
            pauseValue = pause;
        }
    }

}
