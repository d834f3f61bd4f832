/*
 * Clicking this object's collider quits the running application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class exitGame : MonoBehaviour
{
	void OnMouseDown()
    {
        Application.Quit();
    }
}
