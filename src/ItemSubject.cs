/*
 * Holds an item's list of numbered key and value string parameters.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemSubject {

    public List<Params> itemParams = new List<Params>();

    [System.Serializable]
    public class Params
    {
        public string key;
        public string value;
        public int num;
    }
}
