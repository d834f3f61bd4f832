/*
 * Plays a two-speaker dialogue once both the player and the pill have arrived, as reported by
 * SetPlayIn and SetPillIn. Each entry's clip plays while its subtitle is typed one character per
 * frame into playerText or pillText. The finished line stays for textDisplayTime, its box is
 * cleared after delayBetweenLines, and the next clip starts. After the last entry, sceneAfterName
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    bool playerIn, pillIn;
    [System.Serializable]
    public struct dialogueMoments
    {
        public AudioClip audClip;
        public float textDisplayTime;
        public string subtitlesForClip;
        public bool playerText;
    }
    public dialogueMoments[] dialogue;
    public Text playerText, pillText;
    public float delayBetweenLines;
    float timer;
    int textCount;
    bool fullyDisplayed, delaying;
    int charCounter;

    public string sceneAfterName;

    void Update()
    {
        // Nothing happens until both arrivals are in, whichever comes first.
        if (playerIn && pillIn)
        {
            if (fullyDisplayed)
            {
                timer += Time.deltaTime;
                if (timer >= dialogue[textCount].textDisplayTime)
                {
                    timer = 0.0f;
                    fullyDisplayed = false;
                    charCounter = 0;
                    delaying = true;
                }
            }
            else if (delaying)
            {
                timer += Time.deltaTime;
                if (timer >= delayBetweenLines)
                {
                    delaying = false;
                    timer = 0.0f;
                    if (dialogue[textCount].playerText)
                    {
                        // Only the box that held the finished line is cleared; the other speaker's
                        // text is left as it is.
                        playerText.text = string.Empty;
                    }
                    else
                    {
                        pillText.text = string.Empty;
                    }
                    textCount++;
                    if (textCount >= dialogue.Length)
                    {
                        // Clearing playerIn stops Update at once, since textCount now equals the
                        // dialogue's length.
                        playerIn = false;
                        SceneManager.LoadScene(sceneAfterName);
                    }
                    else
                    {
                        GetComponent<AudioSource>().clip = dialogue[textCount].audClip;
                        GetComponent<AudioSource>().Play();
                    }
                }
            }
            else
            {
                if (dialogue[textCount].playerText)
                {
                    // An empty subtitle is complete immediately. Otherwise one character is added
                    // per frame, so a 20-character line needs 20 frames.
                    if (charCounter >= dialogue[textCount].subtitlesForClip.Length)
                    {
                        fullyDisplayed = true;
                    }
                    else
                    {
                        playerText.text += dialogue[textCount].subtitlesForClip[charCounter];
                        charCounter++;
                    }
                }
                else
                {
                    if (charCounter >= dialogue[textCount].subtitlesForClip.Length)
                    {
                        fullyDisplayed = true;
                    }
                    else
                    {
                        pillText.text += dialogue[textCount].subtitlesForClip[charCounter];
                        charCounter++;
                    }
                }

            }
        }
    }

    public void SetPlayIn()
    {
        playerIn = true;
        BothIn();
    }

    public void SetPillIn()
    {
        pillIn = true;
        BothIn();
    }

    /// <summary>
    /// Both setters call this, so the first clip starts on the second arrival in either order; the
    /// first arrival alone does nothing.
    /// </summary>
    void BothIn()
    {
        if (playerIn && pillIn)
        {
            GetComponent<AudioSource>().clip = dialogue[textCount].audClip;
            GetComponent<AudioSource>().Play();
        }
    }
}
