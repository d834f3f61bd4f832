/*
 * Loads the scene whose name is passed in, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChooseEvolution : MonoBehaviour
{
	public void ChooseEvol(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
