/*
 * Runs turn order and the end of a battle. orderOfAttack lists every combatant. Start gives the
 * first entry its turn, and each combatant calls SetTurnOver when done, which passes the turn to
 * the next entry marked alive. SetCombatantDead and SetPlayerDead raise gameOver. Update then
 * shows a win or loss message and either reloads this scene or loads the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [System.Serializable]
    public struct combatants
    {
        public GameObject gameObject;
        public bool enemy;
        public bool alive;
    }
    public combatants[] orderOfAttack; //Inform game manger of other combatants
    int counter = 0;

    public Text gameoverText;

    public string thisSceneName, nextSceneName;

    // Use this for initialization
    int enemiesAlive;
    bool gameOver = false, textSet = false, loadSceneReady = false;
    float gameOverTimer;
    void Start()
    {
        // Every entry but one is counted as an enemy: with four entries, three enemies must fall
        // for a win.
        enemiesAlive = orderOfAttack.Length - 1;
        if (orderOfAttack[0].enemy)
            orderOfAttack[0].gameObject.GetComponent<EnemyScript>().SetTurn(); //If enemy is first in order of attack then set their turn to true
        else
            orderOfAttack[0].gameObject.GetComponent<PlayerScript>().SetTurn(); //Else set the player to true
    }

    private void Update()
    {
        if(gameOver)
        {
            if(textSet)
            {
                gameOverTimer += Time.deltaTime;
                // The message appears 2 seconds after game over. The 4-second wait below then
                // starts from 0, so the scene changes about 6 seconds after game over.
                if(gameOverTimer >= 2.0f)
                {
                    gameOverTimer = 0.0f;
                    gameoverText.enabled = true;
                    gameOver = false;
                    loadSceneReady = true;

                }
            } else
            {
                GameOverAnnouncement();
            }
        } else
        {
            if(loadSceneReady)
            {
                gameOverTimer += Time.deltaTime;
                if(gameOverTimer >= 4.0f)
                {
                    // Enemies still standing means a loss, so the same scene reloads; otherwise
                    // the next scene loads.
                    if (enemiesAlive > 0)
                        SceneManager.LoadScene(thisSceneName);
                    else
                        SceneManager.LoadScene(nextSceneName);
                        
                }
            }
        }

    }

    public void SetTurnOver() //Pass the turn on in order of attack
    {
        // No turn is handed out once gameOver is set or no enemies remain.
        if (enemiesAlive != 0 && !gameOver)
        {
            counter++;
            // Wraps to 0 and skips entries not marked alive until it reaches one that is. For
            // example, with three entries, the turn at index 2 and entry 0 dead, counter becomes
            // 3, wraps to 0, then moves to 1.
            while (true)
            {
                if (counter == orderOfAttack.Length) //If last in order of attack is used then go back to first
                    counter = 0;
                if (!orderOfAttack[counter].alive) //Skip dead combatants
                    counter++;
                else
                    break;
            }
            if (!orderOfAttack[counter].enemy) //Set the next alive combatant inside order of attack
                orderOfAttack[counter].gameObject.GetComponent<PlayerScript>().SetTurn();
            else
                orderOfAttack[counter].gameObject.GetComponent<EnemyScript>().SetTurn();
        }
    }

    public void SetCombatantDead(GameObject combatant)
    {
        for (int i = 0; i < orderOfAttack.Length; i++)
        {
            if (orderOfAttack[i].gameObject == combatant)
            {
                orderOfAttack[i].alive = false;
                enemiesAlive--;
                break;
            }
        }
        if(enemiesAlive <= 0)
        {
            gameOver = true;
        }
    }

    public void SetPlayerDead()
    {
        gameOver = true;
    }

    void GameOverAnnouncement()
    {
        if (enemiesAlive <= 0)
            gameoverText.text = "BOOM YOU WIN, SPREAD THE DISEASE!!";
        else
            gameoverText.text = "Yeah you lost bruh.";
        gameoverText.enabled = false;
        textSet = true;
    }
}
