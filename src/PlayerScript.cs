/*
 * Drives the player in turn-based combat as a per-frame state machine. On SetTurn the player walks
 * to attackPos and shows the attack buttons under attackList. Once an attack option and an enemy
 * target are both set, the attack animation plays and a random roll decides whether the target
 * takes damage. The player then walks back and passes the turn to GameManager. Outside its turn,
 * the player plays hit and death animations after TakeDamage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    string playerName = "Daynamydia";
    private bool alive = true, myTurn;
    public Sprite normalSprite;
    public float speed = 1.0f;
    public Health myHealth;
    bool animatingHit;
    public Sprite[] hitAnimation;
    public Sprite[] deathAnimation;
    public Sprite[] walkAnimation, attackAnimation;

    [Header("For categories of attack, make sure percent to hit matches order of list")]
    public attackOptions[] attackOpt;
    /// <summary>
    /// chosen marks the option picked for the current attack; percentToHit is that option's chance
    /// out of 100.
    /// </summary>
    [System.Serializable]
    public struct attackOptions
    {
        public bool chosen;
        public int percentToHit;
    }

    public int health;
    public int attack;
    public int defence;

    public float animFrameTime = 0.2f;
    private float currentAnimTime;
    private int animCount;

    [Tooltip("Where he will stand and face enemy when attacking")]
    public Vector3 attackPos;
    private Vector3 startPos;

    [Tooltip("Where all attack buttons are positioned under.")]
    public GameObject attackList;

    /// <summary>
    /// attackTarget, attackChosen and damageToGive are set from outside between arriving and
    /// attacking. ResetAttackValues clears the first two after each attack, while damageToGive
    /// keeps its last value until AttackChoice runs again.
    /// </summary>
    EnemyScript attackTarget;
    bool movingIn, movingOut, attackInProgress, attackChosen;
    int damageToGive;
    Rigidbody2D myBody;
    private Vector3 translateVectorIn, translateVectorOut;

    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
        GameObject.Find("playerName").GetComponent<Text>().text = playerName + "\n" + health;
        myBody = GetComponent<Rigidbody2D>();
        // The walking velocities are these offsets times speed, so each walk takes roughly 1/speed
        // seconds whatever the distance: at speed 2 it takes about half a second.
        translateVectorIn = attackPos - startPos;
        translateVectorOut = startPos - attackPos;
        attackList.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (alive)
        {
            if (myTurn)
            {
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
                    // Only x is tested: the player approaches from the left and stops at or right
                    // of attackPos.x, then shows the attack buttons.
                    if (transform.position.x >= attackPos.x)
                    {
                        movingIn = false;
                        myBody.velocity = Vector3.zero;
                        attackList.SetActive(true);
                        GetComponent<SpriteRenderer>().sprite = normalSprite;
                        
                    }
                } else if (movingOut) //Move out
                     {
                    currentAnimTime += Time.deltaTime;
                    myBody.velocity = new Vector3(translateVectorOut.x * speed, translateVectorOut.y * speed, 0);
                    if(currentAnimTime >= animFrameTime)
                    {
                        currentAnimTime = 0.0f;
                        animCount++;
                        if (animCount >= walkAnimation.Length)
                        {
                            animCount = 0;
                        }
                        GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];
                    }
                    // The turn ends back at or left of startPos.x. flipX true is the resting
                    // facing, which the hit animation also restores.
                    if (transform.position.x <= startPos.x)
                    {
                        movingOut = false;
                        myBody.velocity = Vector3.zero;
                        myTurn = false;
                        animCount = 0;
                        GameObject.Find("GameManager").GetComponent<GameManager>().SetTurnOver();
                        GetComponent<SpriteRenderer>().flipX = true;
                        GetComponent<SpriteRenderer>().sprite = normalSprite;
                    }
                } else if (attackInProgress) //Attack the enemy
                {
                    currentAnimTime += Time.deltaTime;
                    if (currentAnimTime > animFrameTime)
                    {
                        animCount++;
                        currentAnimTime = 0.0f;
                        // The roll and the damage happen once, when the frame counter runs past
                        // the last attack frame.
                        if (animCount >= attackAnimation.Length)
                        {
                            // The float roll is truncated to an integer from 1 to 100, and the
                            // first chosen option's percentToHit is the threshold. For example, 75
                            // hits on rolls 1 to 75. With no option chosen, percentToHit stays 0
                            // and the attack misses.
                            int randomNum = (int)Random.Range(1.0f, 100.0f);
                            int percentToHit = 0;
                            for (int i = 0; i < attackOpt.Length; i++)
                            {
                                if (attackOpt[i].chosen)
                                {
                                    percentToHit = attackOpt[i].percentToHit;
                                    break;
                                }
                            }
                            bool hit = randomNum <= percentToHit;
                            if (hit)
                                attackTarget.TakeDamage(damageToGive);
                            ResetAttackValues();
                            // ResetAttackValues clears attackInProgress, so the next frame takes
                            // the movingOut branch.
                            movingOut = true;
                            GetComponent<SpriteRenderer>().flipX = false;
                            animCount = 0;
                        }
                        else
                        {
                            GetComponent<SpriteRenderer>().sprite = attackAnimation[animCount];
                        }
                            
                    }
                }
                else
                {
                    // Reached after arrival while the attack buttons are shown; it checks each
                    // frame until both choices are made.
                    ValuesPresent();
                }
            }
            else if(animatingHit)
            {
                currentAnimTime += Time.deltaTime;
                // Hit frames advance at half of animFrameTime, for example every 0.1 seconds at
                // the default 0.2.
                if(currentAnimTime >= animFrameTime / 2.0f)
                {
                    animCount++;
                    if(animCount >= hitAnimation.Length)
                    {
                        animCount = 0;
                        animatingHit = false;
                        currentAnimTime = 0.0f;
                        if (health > 0)
                        {
                            GetComponent<SpriteRenderer>().sprite = normalSprite;
                            GetComponent<SpriteRenderer>().flipX = true;
                        } else
                        {
                            // When health is gone, the first death frame shows here. The health
                            // branch below plays the rest and hides the player after the last
                            // frame.
                            GetComponent<SpriteRenderer>().sprite = deathAnimation[animCount];
                        }
                        
                    } else
                    {
                        currentAnimTime = 0.0f;
                        GetComponent<SpriteRenderer>().sprite = hitAnimation[animCount];
                    }
                }
            }
            else if (health <= 0)
            {
                currentAnimTime += Time.deltaTime;
                if (currentAnimTime >= animFrameTime)
                {
                    currentAnimTime = 0.0f;
                    animCount++;
                    if (animCount >= deathAnimation.Length)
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

    void ValuesPresent()
    {
        if (attackChosen && attackTarget)
        {
            attackList.SetActive(false);
            attackInProgress = true;
        }
    }

    public void TakeDamage(int damage)
    {
        // For example, damage 8 against defence 5 takes 3, and damage 4 against defence 5 takes 1.
        int damageToTake = (damage - defence) <= 0 ? 1 : damage - defence; //Damage can never be below 1
        health -= damageToTake;
        myHealth.UpdateHealth();
        if (health <= 0)
        {
            // GameManager is told right away, before the hit and death animations play.
            GameObject.Find("GameManager").GetComponent<GameManager>().SetPlayerDead();
            GameObject.Find("playerName").GetComponent<Text>().text = playerName + "\n" + "X";
        }
        else
        {
            GameObject.Find("playerName").GetComponent<Text>().text = playerName + "\n" + health;
        }
        animatingHit = true;
        GetComponent<AudioSource>().Play();
        GetComponent<SpriteRenderer>().flipX = false;
        GetComponent<SpriteRenderer>().sprite = hitAnimation[animCount];
    }

    public void SetTarget(GameObject target)
    {
        // Targets are accepted only once the player stands at or past attackPos.x, so clicks on
        // enemies during the walk in are ignored.
        if(transform.position.x >= attackPos.x)
            attackTarget = target.GetComponent<EnemyScript>();
    }

    public void AttackChoice(float attackMultiplier)
    {
        // Truncated to an int: multiplier 1.5 with attack 5 gives 7.
        damageToGive = (int)(attackMultiplier * attack);
    }

    public void SetAttackChoiceNum(int optionNum)
    {
        // optionNum is 1-based, so 1 marks attackOpt[0]. Several options can be marked; the hit
        // roll uses the first marked one in array order.
        attackOpt[optionNum - 1].chosen = true;
        attackChosen = true;
    }

    public void SetTurn()
    {
        myTurn = true;
        // Called by GameManager. Setting movingIn makes Update start with the walk in.
        movingIn = true;
    }

    void ResetAttackValues()
    {
        for (int i = 0; i < attackOpt.Length; i++)
        {
            attackOpt[i].chosen = false;
        }
        attackChosen = false;
        attackTarget = null;
        attackInProgress = false;
    }

    
}
