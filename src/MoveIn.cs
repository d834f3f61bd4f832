/*
 * Walks a character sideways toward endPos with a looping walk animation. On reaching it, the
 * character stops, switches to the idle sprite, reports its arrival to the Manager object and
 * disables itself. The player walks right and reports with SetPlayIn; any other character walks
 * left and reports with SetPillIn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoveIn : MonoBehaviour
{
    public Sprite[] walkAnim;
    int animCount;
    public float frameTime;
    float timer;
    public Sprite idle;
    public bool player;

    // Use this for initialization
    Vector3 direction;
    public Vector3 endPos;
    public float speed;

    Rigidbody2D myBody;
    void Start()
    {
        // direction is fixed at Start. The velocity is speed times its x part, so a 4-unit gap at
        // speed 0.5 gives 2 units per second.
        direction = endPos - transform.position;
        myBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        myBody.velocity = new Vector3(speed * direction.x, 0, 0);
        timer += Time.deltaTime;
        if(timer >= frameTime)
        {
            timer = 0.0f;
            animCount++;
            if(animCount >= walkAnim.Length)
            {
                animCount = 0;
            }
            GetComponent<SpriteRenderer>().sprite = walkAnim[animCount];
        }
        if (player)
        {
            if (transform.position.x >= endPos.x)
            {
                GameObject.Find("Manager").GetComponent<Manager>().SetPlayIn();
                GetComponent<SpriteRenderer>().sprite = idle;
                myBody.velocity = Vector3.zero;
                this.enabled = false;
            }
        }
        else
        {
            if (transform.position.x <= endPos.x)
            {
                GameObject.Find("Manager").GetComponent<Manager>().SetPillIn();
                GetComponent<SpriteRenderer>().sprite = idle;
                myBody.velocity = Vector3.zero;
                this.enabled = false;
            }
        }
    }
}
