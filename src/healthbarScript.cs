/*
 * Health bar sliders for an enemy and for the player, each starting full at 1.0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Health : MonoBehaviour {
    public Slider HPBar;

    public EnemyScript myEnemy;

    void Start() {
        HPBar.value = 1.0f;
    }

    public void UpdateHealth() {
        // enemyhealth 10 fills the bar, and 5 gives 0.5.
        HPBar.value = myEnemy.enemyhealth * 0.1f; 
    }
}

public class Health : MonoBehaviour
{
    public Slider HPBar;

    void Start()
    {
        HPBar.value = 1.0f;
    }

    public void UpdateHealth()
    {
        // Player health 100 fills the bar, and 40 gives 0.4.
        HPBar.value = GameObject.Find("Player").GetComponent<PlayerScript>().health * 0.01f; 
    }
}
