/*
 * Holds an item's list of numbered key and value string parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSubject : MonoBehaviour {

    public List<Params> itemParams = new List<Params>();

    public class Params
    {
        public string key;
        public string value;
        public int num;
    }
}
