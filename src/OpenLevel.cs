/*
 * Loads a Unity scene, either by build index or by scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenLevel : MonoBehaviour
{
    public void LoadLevel(int LevelName)
    {
        SceneManager.LoadScene(LevelName);
    }

    public void LoadLevel(string LevelName)
    {
        SceneManager.LoadScene(LevelName);
    }
}
