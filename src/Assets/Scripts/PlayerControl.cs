using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public Sprite idleFrame;
    public Sprite[] walkAnimation;
    

    private float currentAnimTime;
    public float animFrameTime;
    public float speed;

    private int animCount;

    private bool moving;
    private bool stuckInPlace; //check if Player reaches dialogue destination

    private Rigidbody2D myBody;

    public Transform leftWall;
    public Transform rightWall;

    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Frames advance only while moving. Each frame lasts animFrameTime seconds and the index
        // wraps, so with 4 sprites it cycles 0,1,2,3,0.
        if (moving) //if moving animation plays for character
        {
            currentAnimTime += Time.deltaTime;
            if (currentAnimTime >= animFrameTime)
            {
                currentAnimTime = 0;
                animCount++;

                if (animCount >= walkAnimation.Length)
                {
                    animCount = 0;
                }

                GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];
            }
        }
    }

    public void StopMovement() //not moving animation plays for character
    {
        moving = false;
        myBody.velocity = Vector3.zero;
        // Resetting the index makes the next walk start from the first walk sprite.
        animCount = 0;
        currentAnimTime = 0;
        GetComponent<SpriteRenderer>().sprite = idleFrame;
    }

    public void LeftMovement() //Left Button
    {
        if (!stuckInPlace) //If not stuck in place, move Left
        {
            moving = true;
            GetComponent<SpriteRenderer>().flipX = false;
            GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];

            // The player halts 2 units right of leftWall. Reaching it locks all movement for good,
            // since nothing clears stuckInPlace, so the talk starts only once.
            if (transform.position.x >= leftWall.position.x + 2) //If Player reaches this position, stop moving
            {
                myBody.velocity = new Vector3(-speed, 0);
            }
            else
            {
                myBody.velocity = Vector3.zero;
                stuckInPlace = true;
                GameObject.Find("ChlaymdiaFull").GetComponent<ChlaymdiaControls>().TalkStart(); //Chlaymdia Talks
            }

        }
    }

    public void RightMovement() //Right Button
    {
        if (!stuckInPlace) //if not stuck in place move right
        {
            moving = true;
            GetComponent<SpriteRenderer>().flipX = true;
            GetComponent<SpriteRenderer>().sprite = walkAnimation[animCount];

            // The right side stops 2 units short of rightWall but, unlike the left, never locks
            // movement.
            if (transform.position.x <= rightWall.position.x - 2) //If Player reaches this position, stop moving
            {
                myBody.velocity = new Vector3(speed, 0);
            }
            else
            {
                myBody.velocity = Vector3.zero;
            }
            
        }
    }
}
