/*
 * While the mouse button stays held after pressing this object's collider, the player moves left
 * or right each frame; releasing the button stops it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoxControls : MonoBehaviour
{
    public PlayerControl player;
    public bool leftDirection;

    void OnMouseDrag()
    {
        if (leftDirection)
        {
            player.LeftMovement();
        }
        else
        {
            player.RightMovement();
        }
    }

    void OnMouseUp()
    {
        player.StopMovement();
    }
}
