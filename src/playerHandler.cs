/*
 * Controls the player body. Clicks on either half of the screen set an upward or downward
 * velocity, with the direction flipped by the stored "controlling" flag, and collisions bounce,
 * drop or end the run while a coroutine tilts the body. A LineRenderer chain runs from the start
 * point through added block positions to the player. Triggers flip "controlling" or flag game
 * over, and sounds play when "controlling" or "blockCount" change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerHandler : MonoBehaviour
{
    private Quaternion startingRotation;
    public Vector3 startingPosition;
    private LineRenderer blockchain;
    public Vector3[] blockchainPositionCoords;

    private Vector3 velocity = new Vector3(0.0f, 10.0f, 0.0f);
    private Vector3 collideVelocity = new Vector3(-10.0f, 0.0f, 0.0f);
    private float rotationSpeed = 10.0f;
    private bool isMoveable;
    private bool wasSwitched;

    public AudioSource source;
    public AudioSource source2;
    public int blockCount;
    public int tempControlling;

    public float mouseX;
    public float screenX;

    // Start is called before the first frame update
    void Start()
    {
        startingRotation = transform.rotation;
        startingPosition = transform.position;

        blockchain = GetComponent<LineRenderer>();
        blockchain.positionCount = 2;
        blockchain.SetPosition(0, startingPosition);
        isMoveable = true;
        wasSwitched = false;
        blockCount = 0;
        // tempControlling is set to the same value, so the change check in Update plays no switch
        // sound at start.
        PlayerPrefs.SetInt("controlling", 0);
        tempControlling = 0;
    }

    void Awake()
    {
        source = GetComponent<AudioSource>();
        source2 = transform.GetChild(0).GetComponent<AudioSource>();
    }

    void Update()
    {
        mouseX = Input.mousePosition.x;
        screenX = Screen.width / 2f;

        moveBlockchainLinks();
        keyCodeHandling();

        if (PlayerPrefs.GetInt("controlling") != tempControlling)
        {
            source2.Play();
            tempControlling = PlayerPrefs.GetInt("controlling");
        }

        // The local count advances by one per frame, so if the stored count rises by two at once,
        // the sound plays on two successive frames until the counts match.
        if (PlayerPrefs.GetInt("blockCount") != blockCount)
        {
            source.Play();
            blockCount++;
        }

        if (PlayerPrefs.GetInt("vol") == 1)
        {
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 1.0f;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Hitting the game-over object or any Enemy-tagged object knocks the body left, turns it
        // 180 degrees, and disables input, the trail and the collider. Zeroing "speedX" also halts
        // everything moved by that value.
        if (collision.gameObject.name.Equals("gameOverCollider") || collision.gameObject.tag == "Enemy")
        {
            collide();
            turn(180);
            isMoveable = false;
            GetComponent<LineRenderer>().enabled = false;
            gameObject.GetComponent<SphereCollider>().enabled = false;
            PlayerPrefs.SetFloat("speedX", 0.0f);
            PlayerPrefs.SetInt("gameOver", 1);
        }
        else if (collision.gameObject.name.Contains("BlockBelow"))
        {
            jump();
            turn(-90);
        }
        else
        {
            fall();
            turn(90);
        }

        // Any collision rearms the switch trigger, so one pass through a switch toggles
        // "controlling" only once.
        wasSwitched = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Edges count only while the world moves, so touching one while "speedX" is zero does not
        // end the run.
        if (other.gameObject.name == ("Edge2") && PlayerPrefs.GetFloat("speedX") != 0f)
        {
            PlayerPrefs.SetInt("gameOver", 1);
        }
        if (other.gameObject.name == ("Edge1") && PlayerPrefs.GetFloat("speedX") != 0f)
        {
            PlayerPrefs.SetInt("gameOver", 1);
        }
        if (other.gameObject.tag == ("switch") && !wasSwitched)
        {
            Debug.Log("Trigger");
            if (PlayerPrefs.GetInt("controlling") == 0)
            {
                PlayerPrefs.SetInt("controlling", 1);
            }
            else
            {
                PlayerPrefs.SetInt("controlling", 0);
            }
            wasSwitched = true;
        }
    }

    void jump()
    {
        GetComponent<Rigidbody>().velocity = velocity;
    }

    void fall()
    {
        GetComponent<Rigidbody>().velocity = -velocity;
    }

    void collide()
    {
        GetComponent<Rigidbody>().velocity = collideVelocity;
    }

    void turn(float amount)
    {
        // Stopping by name before starting cancels an earlier tilt, so two rotations do not run at
        // once.
        StopCoroutine("Rotate");
        StartCoroutine("Rotate", amount);
    }

    public void addBlockchainPositionCoord(Vector3 pos)
    {
        // The new block takes the slot just before the last point, which is reserved for the live
        // player position. For example, with 2 points, pos goes to index 1 and the player moves to
        // index 2.
        blockchain.positionCount += 1;
        blockchain.SetPosition(blockchain.positionCount - 2, pos);
    }

    private void moveBlockchainLinks()
    {
        blockchain.SetPosition(blockchain.positionCount - 1, transform.position);

        if (blockchain.positionCount < 5)
        {
            blockchain.SetPosition(0, blockchain.GetPosition(0) + Vector3.left * Time.deltaTime * PlayerPrefs.GetFloat("speedX"));
        }
    }

    private IEnumerator Rotate(float rotationAmount)
    {
        // The target is relative to the starting rotation, and the body snaps back to the starting
        // rotation once the loop ends.
        Quaternion finalRotation = (Quaternion.Euler(0.0f, 0.0f, rotationAmount)) * startingRotation;
        while (transform.rotation != finalRotation)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, Time.deltaTime * rotationSpeed);
            yield return 0;
        }
        transform.rotation = startingRotation;
    }

    private void keyCodeHandling()
    {
        if (isMoveable)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                // A click exactly on the center line matches neither branch.
                if (mouseX < Screen.width / 2f)
                {
                    if (PlayerPrefs.GetInt("controlling") == 0)
                    {
                        jump();
                    }
                    else
                    {
                        fall();
                    }
                }
                if (mouseX > Screen.width / 2f)
                {
                    if (PlayerPrefs.GetInt("controlling") == 0)
                    {
                        fall();
                    }
                    else
                    {
                        jump();
                    }
                }
            }
        }
    }
}
