/*
 * Loads the scene named by nameScene whenever Play is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayGame : MonoBehaviour
{
    public string nameScene;
    public void Play()
    {
        SceneManager.LoadScene(nameScene);
    }
}
