using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraFollow : MonoBehaviour
{
    public Transform player;

    Vector3 distance;
    // Use this for initialization
    void Start()
    {
        // The offset is taken once, so the camera keeps the player's starting offset for the whole
        // scene.
        distance = transform.position - player.position;


    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.position + distance; //Camera follows the player with a certain distance
    }
}
