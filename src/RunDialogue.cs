/*
 * Types a series of lines into one Text, one character per frame. Each finished line stays for its
 * displayTime, then the text is cleared for the next. After the last line, the buttons under
 * buttonObjects appear, that line stays on screen and the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RunDialogue : MonoBehaviour
{
    public Text myText;
    public TextDisplay[] textDisplayed;
    private int textCount, charCounter;
    private float timer;
    private bool fullyDisplayed;

    public GameObject buttonObjects;

    // Use this for initialization
    void Start()
    {
        buttonObjects.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(fullyDisplayed)
        {
            timer += Time.deltaTime;
            if(timer >= textDisplayed[textCount].displayTime)
            {
                fullyDisplayed = false;
                timer = 0.0f;
                textCount++;
                charCounter = 0;
                if(textCount >= textDisplayed.Length)
                {
                    buttonObjects.SetActive(true);
                    this.enabled = false;
                } else
                {
                    myText.text = string.Empty;
                }
            }
        } else
        {
            // An empty line counts as complete at once and goes straight to its display wait.
            if (charCounter >= textDisplayed[textCount].lineOfText.Length)
            {
                fullyDisplayed = true;
            }
            else
            {
                myText.text += textDisplayed[textCount].lineOfText[charCounter];
                charCounter++;
            }
        }
        
    }

    [System.Serializable]
    public struct TextDisplay
    {
        public string lineOfText;
        public float displayTime;
        
    }
}
