using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RunWinnerDialogue : MonoBehaviour
{
    public Text myText;

    //Display a speech
    [System.Serializable]
    public struct TextDisplay
    {
        public string lineOfText;
        public float displayTime;
    }

    /// <summary>
    /// Must hold at least one entry, as Update indexes it from the first frame.
    /// </summary>
    public TextDisplay[] textDisplayed;
    private int textCount;
    private int charCounter;
    private float timer;

    private bool fullyDisplayed; //Check if all text is displayed

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (fullyDisplayed) //If text is finished being displayed, create timer
        {
            timer += Time.deltaTime;

            // A finished line stays for its displayTime seconds before the next one begins.
            if (timer >= textDisplayed[textCount].displayTime)
            {
                fullyDisplayed = false; //Next text will display
                timer = 0;
                textCount++;
                charCounter = 0;

                if (textCount >= textDisplayed.Length) //if last text is printed end dialogue
                {
                    
                    Application.Quit();
                    
                }    
                else
                {
                    // Cleared because the next line is built by appending characters.
                    myText.text = string.Empty;
                }


            }

        }
        else //if last string is reached all text has been displayed/ if not, keep displaying text
        {
            // Typing adds one character per frame, so speed follows frame rate. An empty line
            // counts as shown at once.
            if (charCounter >= textDisplayed[textCount].lineOfText.Length)
            {
                fullyDisplayed = true; //last text line is finished
            }
            else
            {
                myText.text += textDisplayed[textCount].lineOfText[charCounter];
                charCounter++;
            }
            
        }

        


    }
}
