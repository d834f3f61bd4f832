/*
 * Each frame, copies the sprite shown on othrPill onto this object's SpriteRenderer, assigning it
 * only when the two differ.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CopySprite : MonoBehaviour
{
    public SpriteRenderer othrPill;

    // Update is called once per frame
    void Update()
    {
        if (othrPill.sprite != GetComponent<SpriteRenderer>().sprite)
        {
            GetComponent<SpriteRenderer>().sprite = othrPill.sprite;
        }
    }
}
