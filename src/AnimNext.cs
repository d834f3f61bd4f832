/*
 * Cycles a SpriteRenderer through constantAnimation in a loop, showing the next sprite each time
 * frameTime seconds build up and wrapping back to index 0 after the last one.
 */
using UnityEngine;

public class AnimNext : MonoBehaviour
{
    public Sprite[] constantAnimation;
    int animCount;
    float timer;
    public float frameTime;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= frameTime)
        {
            timer = 0;
            animCount++;
            if(animCount >= constantAnimation.Length)
            {
                animCount = 0;
            }
            GetComponent<SpriteRenderer>().sprite = constantAnimation[animCount];
        }
    }
}
