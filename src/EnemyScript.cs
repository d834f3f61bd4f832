/*
 * Drives one enemy in turn-based combat as a per-frame state machine. When GameManager calls
 * SetTurn, the enemy walks to enemyattackPos and plays its attack animation. It then damages the
 * player, walks back to its start and hands the turn on with SetTurnOver. Outside its turn it
 * plays the hit animation after TakeDamage, and once health reaches zero it plays the death
 * animation and hides itself. Clicking it offers it to the player as a target.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public UnityEngine.UI.Text myText;
    private bool alive = true;
    public string enemyName;
    private bool myTurn;
    public Sprite normalSprite;

    [Header("One for each animation")]
    public Sprite[] walkAnimation;
    public Sprite[] attackAnimation;
    public Sprite[] hitAnimation;
    public Enemy_Health myHealthBar;
    bool beingHit;
    public Sprite[] deathAnimation;

    public float speed = 1.0f;

    [HideInInspector]
    public int enemyhealth = 10;

    public int enemyattack;
    public int enemydefence;
    private int animCount, attackCycles;
    private float currentAnimTime;
    public float animFrameTime;

    [Tooltip("To be placed a few units in front of where they will be attacking")]
    public Vector3 enemyattackPos;
    private Vector3 startPos;

    Rigidbody2D myBody;

    bool movingIn, movingOut, attackInProgress;

    /// <summary>
    /// These offsets times speed give the walking velocity, so each trip takes about 1/speed
    /// seconds whatever the distance: at speed 2 it takes roughly half a second.
    /// </summary>
    private Vector3 translateVectorIn, translateVectorOut;

    // Use this for initialization
    void Start()
    {
        startPos = transform.position; //Obtains start position of enemies
        myText.text = enemyName + "\t\t" + enemyhealth;
        myBody = GetComponent<Rigidbody2D>();
        translateVectorIn = enemyattackPos - startPos;
        translateVectorOut = startPos - enemyattackPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (alive)
        {
            if (myTurn) //If it's this enemies turn it moves to the attack position and attack the player. 
            {
                // The sub-states are checked in the order movingIn, movingOut, attackInProgress.
                // When none is set, the enemy has just arrived and starts its attack.
                if (movingIn) //Move in
                {
                    currentAnimTime += Time.deltaTime;
                    if(currentAnimTime >= animFrameTime)
                    {
                        currentAnimTime = 0.0f;
                        animCount++;
                        if(animCount >= walkAnimation.Length)
                        {
                            animCount = 0;
                        }
                        GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];
                    }
                    myBody.velocity = new Vector3(translateVectorIn.x * speed, translateVectorIn.y * speed, 0);
                    // Only x is compared, so the enemy approaches from the right and stops once it
                    // is at or left of enemyattackPos.x.
                    if (transform.position.x <= enemyattackPos.x)
                    {
                        movingIn = false;
                        myBody.velocity = Vector3.zero;
                        GetComponent<SpriteRenderer>().sprite = normalSprite;
                    }
                } else if (movingOut) //Move out
                {
                    currentAnimTime += Time.deltaTime;
                    if (currentAnimTime >= animFrameTime)
                    {
                        currentAnimTime = 0.0f;
                        animCount++;
                        if (animCount >= walkAnimation.Length)
                        {
                            animCount = 0;
                        }
                        GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];
                    }
                    myBody.velocity = new Vector3(translateVectorOut.x * speed, translateVectorOut.y * speed, 0);
                    // The return ends at or right of startPos.x. Only then is the turn passed on,
                    // and movingOut is cleared so SetTurnOver is sent once per trip.
                    if (transform.position.x >= startPos.x)
                    {
                        movingOut = false;
                        myBody.velocity = Vector3.zero;
                        myTurn = false;
                        GameObject.Find("GameManager").GetComponent<GameManager>().SetTurnOver();
                        GetComponent<SpriteRenderer>().flipX = false;
                        GetComponent<SpriteRenderer>().sprite = normalSprite;
                    }
                } 
                else if (attackInProgress) //Attack the player
                {
                    currentAnimTime += Time.deltaTime;
                    if (currentAnimTime >= animFrameTime)
                    {
                        animCount++;
                        currentAnimTime = 0.0f;
                        // attackCycles counts finished loops. The first two times the animation
                        // runs past its end, it restarts and the count goes up. The third time,
                        // the player takes enemyattack damage and the walk back begins.
                        if (animCount >= attackAnimation.Length && attackCycles >= 2)
                        {
                            attackCycles = 0;
                            GameObject.Find("Player").GetComponent<PlayerScript>().TakeDamage(enemyattack);
                            attackInProgress = false;
                            movingOut = true;
                            // flipX turns the sprite to face the other way for the walk back; it
                            // is cleared again on arrival.
                            GetComponent<SpriteRenderer>().flipX = true;
                            animCount = 0;
                            currentAnimTime = 0.0f;
                            GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];

                        } else if(animCount >= attackAnimation.Length)
                        {
                            animCount = 0;
                            attackCycles++;
                            GetComponent<SpriteRenderer>().sprite = attackAnimation[animCount];
                        }
                        else
                        {
                            GetComponent<SpriteRenderer>().sprite = attackAnimation[animCount];
                        }

                    }
                }
                else
                {
                    // Reached on the frame after arrival, since movingIn has been cleared and no
                    // other sub-state is set.
                    AttackPlayer();
                }
            } else if (beingHit)
            {
                // The hit animation runs only outside the enemy's own turn. After its last frame
                // the normal sprite returns, and if health is gone the death branch below takes
                // over on the next frame.
                currentAnimTime += Time.deltaTime;
                if(currentAnimTime >= animFrameTime)
                {
                    animCount++;
                    currentAnimTime = 0.0f;
                    if(animCount >= hitAnimation.Length)
                    {
                        animCount = 0;
                        beingHit = false;
                        GetComponent<SpriteRenderer>().sprite = normalSprite;
                    }
                    else
                    {
                        GetComponent<SpriteRenderer>().sprite = hitAnimation[animCount];
                    }
                }
            }
            else if (enemyhealth <= 0) //Enemy is dead when health is 0 or below
            {
                currentAnimTime += Time.deltaTime;
                if(currentAnimTime >= animFrameTime)
                {
                    currentAnimTime = 0.0f;
                    animCount++;
                    // After the last death frame the sprite is hidden and alive is cleared, which
                    // stops all further Update work and click targeting.
                    if(animCount >= deathAnimation.Length)
                    {
                        animCount = 0;
                        GetComponent<SpriteRenderer>().enabled = false;
                        alive = false;
                    }
                    else
                    {
                        GetComponent<SpriteRenderer>().sprite = deathAnimation[animCount];
                    }
                }
            }
        }
    }

    private void OnMouseDown() //On mouse down call for target to be set
    {
        if(alive)
            GameObject.Find("Player").GetComponent<PlayerScript>().SetTarget(gameObject);
    }

    private float attackTimer;

    void AttackPlayer()
    {
        attackInProgress = true;
        attackTimer = 2.0f;
    }

    /// <summary>
    /// Called by GameManager. Setting movingIn makes Update walk the enemy in first.
    /// </summary>
    public void SetTurn()
    {
        myTurn = true;
        movingIn = true;
    }

    public void TakeDamage(int damage)
    {
        // For example, damage 5 against defence 3 takes 2, and damage 3 against defence 5 still
        // takes 1.
        int damageToTake = (damage - enemydefence) <= 0 ? 1 : damage - enemydefence; //Damage can never be below 1;
        enemyhealth -= damageToTake;
        myHealthBar.UpdateHealth();
        if (enemyhealth <= 0)
        {
            myText.text = enemyName + "\t\tX";
            // GameManager marks this combatant dead, so its turns are skipped and it counts toward
            // the win check.
            GameObject.Find("GameManager").GetComponent<GameManager>().SetCombatantDead(gameObject);
        }
        else
        {
            myText.text = enemyName + "\t\t" + enemyhealth;
        }
        beingHit = true;
        // Resetting the frame counters makes the hit animation start from its first step.
        animCount = 0;
        currentAnimTime = 0.0f;
        GetComponent<AudioSource>().Play();
        
    }
}
