/*
 * Holds the selected map item and registers itself in MainEditor on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_CurrentItem : MonoBehaviour
{
    public GameObject currentItem;

   
    void Awake()
    {
        //Запись в MS
        MainEditor.toolCurrentItem = this;
    }
}
