/*
 * Drives one platform block in a side-scrolling run. Each block picks an off-screen entry point
 * and a random resting height, slides from one to the other, then drifts left at the shared
 * "speedX" rate. Level, block count, speed and lives live in PlayerPrefs keys, not in fields.
 * Reaching a "create" trigger makes the block clone itself as the next block and, every few
 * blocks, ask the QR code, enemy or switch-wall handlers to spawn extras. Touching a block adds a
 * point to the player's LineRenderer chain, and a block that reaches a "detect" trigger untouched
 * costs a life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class blockHandler : MonoBehaviour
{   

    public bool createTrigger;
    public bool enableCreating;
    public bool enableLinking = false;
    /// <summary>
    /// Resting heights lie between 6 and 9 above the centre, or between -9 and -6 below it.
    /// </summary>
    private float maxHeightAbove = 9f;
    private float minHeightAbove = 6f;
    private float maxHeightBelow= -6f;
    private float minHeightBelow = -9f;

    public bool wasHit;
  
    public bool isFirstBlock;

    public bool lifeDecrement = false;



    /// <summary>
    /// initPosition is the off-screen entry point (y of 15 or -15); startPosition is where the
    /// block comes to rest and then keeps drifting from.
    /// </summary>
    public Vector3 initPosition;

    public Vector3 startPosition;

    public string startname;

    public GameObject player;
    LineRenderer blockchain;
    public int blockCount;

    GameObject miniCube;
    miniCubeHandler miniCubeHandler;

    /// <summary>
    /// Serves directly as the Lerp fraction, so past 1 the Lerp returns startPosition exactly.
    /// </summary>
    float ElapsedTime = 0;

    GameObject qrCode;
    qrCodeHandler qrCodeHandler;

    GameObject enemy;
    enemyHandler enemyHandler;

    GameObject switchWall;
    switchWallHandler switchWallHandler;

    AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        // Instantiate copies public fields from the block being cloned, so these resets keep a
        // clone from inheriting flags such as createTrigger or enableLinking.
        lifeDecrement = false;
        ElapsedTime = 0;
        startname = gameObject.name;
        isFirstBlock = false;
        createTrigger = false;
        enableCreating = true;
        enableLinking = false;

        initialize(PlayerPrefs.GetInt("level"));

        // Each lookup expects exactly one object with this name in the scene; if Find returns
        // null, the following GetComponent call throws.
        player = GameObject.Find("Player");
        blockchain = player.GetComponent<LineRenderer>();

        // The first child must carry a miniCubeHandler; Oscillate is called on it when the player
        // touches the block.
        miniCube = transform.GetChild(0).gameObject;
        miniCubeHandler = miniCube.GetComponent<miniCubeHandler>();

        qrCode = GameObject.Find("QRCode");
        qrCodeHandler = qrCode.GetComponent<qrCodeHandler>();

        enemy = GameObject.Find("Enemy");
        enemyHandler = enemy.GetComponent<enemyHandler>();

        switchWall = GameObject.Find("switchWall");

        switchWallHandler = switchWall.GetComponent<switchWallHandler>();
        
 

    }

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
        // Once the slide is done, the block only moves because startPosition drifts below; the
        // Lerp then places it on startPosition each frame.
        slideInStartPosition();
        addBlockchainLink();
      
       
            startPosition += Vector3.left * Time.deltaTime * PlayerPrefs.GetFloat("speedX");
        

        // PingPong(Time.time, 2) - 1 swings between -1 and 1, so on levels 1 and 3 the block bobs
        // up and down as it scrolls.
        if (PlayerPrefs.GetInt("level") == 1 || PlayerPrefs.GetInt("level") == 3)
        {
            startPosition += Vector3.up * Time.deltaTime * PlayerPrefs.GetFloat("speedX") * (Mathf.PingPong(Time.time, 2f) - 1f);

        }
   

        // enableCreating is cleared at the end, so each block spawns at most one successor.
        if (createTrigger == true && enableCreating == true)
        {
            // The multiple-of-5 test comes first, so a count of 20 spawns a hazard rather than QR
            // codes. Example: count 10 on level 2 gives an enemy or a switch wall, then a block at
            // x=15. Count 8 gives QR codes, then a block at x=10. Level 0 never takes this branch.
            if (PlayerPrefs.GetInt("blockCount") != 0 && PlayerPrefs.GetInt("blockCount") % 5 == 0 && PlayerPrefs.GetInt("level") > 0)
            {
                if (PlayerPrefs.GetInt("level") > 1)
                {
                    bool createEnemy = Random.value > 0.5f;
                    if (createEnemy)
                    {
                        enemyHandler.createEnemy();
                    }
                    else
                    {
                        switchWallHandler.createSwitch();
                    }

                }
                else
                {

                    enemyHandler.createEnemy();
                }
                createNewBlock(15);

            }
            else
            {
                if (PlayerPrefs.GetInt("blockCount") != 0 && PlayerPrefs.GetInt("blockCount") % 4 == 0)
                {

                    qrCodeHandler.createQRCode();
                }
                createNewBlock(10);

            }

            enableCreating = false;
        }



    }

    void createNewBlock(float offsetX)
    {

        // The clone's own Start runs later and calls initialize, so it reads the x set here and
        // picks its own height and side.
        GameObject newBlock = Instantiate(this.gameObject);

        // Only the scene's original block spawns its successor at x=5, whatever offsetX was
        // passed.
        if (isFirstBlock == true)
        {
            newBlock.transform.position = new Vector3(5f, 0f, 4.5f);
        }
        else
        {
            newBlock.transform.position = new Vector3(offsetX, 0f, 4.5f);
        }
    }

    void initialize(int level)
    {
        // Only the scene's original is named exactly "Block". Clones carry the renamed source name
        // plus a "(Clone)" suffix, so they go through setModi instead.
        if (gameObject.name == "Block")
        {
            initPosition = new Vector3(transform.position.x, -15, transform.position.z);
            startPosition = limitPosition(false);

            isFirstBlock = true;
            createTrigger = true;
            gameObject.name = "BlockBelow";

        }
        else
        {
            setModi(level);
        }

    }

    void setModi(int level)
    {

        // Levels 0 and 1 place blocks only below; levels 2 and 3 pick a side at random. Any other
        // level leaves the name and positions as copied from the source block.
        switch (level)
        {
            case 0:
                modiBelow();
                break;
            case 1:
                modiBelow();
                break;
            case 2:
                modiBelowAndAbove();
                break;
            case 3:
                modiBelowAndAbove();
                break;
        }
    }

    void modiBelow()
    {
        gameObject.name = "BlockBelow";
        initPosition = new Vector3(transform.position.x, -15, transform.position.z);
        startPosition = limitPosition(false);
    }
    void modiBelowAndAbove()
    {
       
        // Blocks above are turned upside down, and addBlockchainLink anchors them at their lower
        // face.
        bool createAbove = Random.value > 0.5f;
        if (createAbove)
        {
            gameObject.name = "BlockAbove";
            initPosition = new Vector3(transform.position.x, 15, transform.position.z);
           gameObject.transform.rotation = new Quaternion(0, 0, 180, 0);
           

        }
        else
        {
            gameObject.name = "BlockBelow";
            initPosition = new Vector3(transform.position.x, -15, transform.position.z);
            gameObject.transform.rotation = new Quaternion(0, 0, 0, 1);
        }

        startPosition = limitPosition(createAbove);
       
    }
    /// <summary>
    /// Only y is randomised; x and z stay at the block's current position.
    /// </summary>
    Vector3 limitPosition(bool isAbove)
    {
        if (isAbove == true)
        {
            return new Vector3(transform.position.x, Random.Range(minHeightAbove, maxHeightAbove), transform.position.z);
        }
        else
        {
            return new Vector3(transform.position.x, Random.Range(minHeightBelow, maxHeightBelow), transform.position.z);
        }


    }

    void slideInStartPosition()
    {
        // Because startPosition shifts left every frame, this branch keeps running after the slide
        // and holds the block on the moving target.
        if (transform.position != startPosition)
        {
            // Each block slides in over its own first second, not the game's.
            ElapsedTime += Time.deltaTime;
            transform.position = Vector3.Lerp(initPosition, startPosition, ElapsedTime);
        }

    }

    void moveBlockInX()
    {
        transform.Translate(Vector3.left * Time.deltaTime);
    }


    /// <summary>
    /// Moves the player's second-to-last line point onto this block's upper face (lower face for
    /// BlockAbove), so the newest link follows the block as it scrolls. It relies on positionCount
    /// being at least 2.
    /// </summary>
    void addBlockchainLink()
    {
        if (enableLinking == true)
        {
            if (gameObject.name == "BlockAbove")
            {
                blockchain.SetPosition(blockchain.positionCount - 2, transform.position - Vector3.up * (transform.localScale.y / 2));
            }
            else
            {
                blockchain.SetPosition(blockchain.positionCount - 2, transform.position + Vector3.up * (transform.localScale.y / 2));
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("Player"))
        {
            if (wasHit == false)
            {
              

                
    
                    // This count feeds the multiple-of-5 and multiple-of-4 spawn checks in Update;
                    // every first touch also sets speedX to 3.
                    PlayerPrefs.SetInt("blockCount", PlayerPrefs.GetInt("blockCount") + 1);
                    PlayerPrefs.SetFloat("speedX", 3);
                
                enableLinking = true;
                // After adding a point, the old last index becomes positionCount - 2, which
                // addBlockchainLink updates each frame.
                blockchain.positionCount = blockchain.positionCount + 1;
                miniCubeHandler.Oscillate();

                // wasHit makes only the first touch count and also keeps the "detect" trigger from
                // taking a life.
                wasHit = true;
           }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The three name checks are independent, so a collider whose name holds several of these
        // words triggers each matching action.
        if (other.gameObject.name.Contains("create"))
        {
            createTrigger = true;
        }
        if (other.gameObject.name.Contains("delete"))
        {
            Destroy(this.gameObject);
        }
        if (other.gameObject.name.Contains("detect"))
        {
            // A block that was never touched costs one life, plays its sound and stops its
            // colorHandler; wasHit blocks a second deduction.
            if (wasHit == false)
            {
                source.Play();
                Debug.Log("det");
                PlayerPrefs.SetInt("lifes", PlayerPrefs.GetInt("lifes") - 1);


                GetComponent<colorHandler>().enabled = false;
                wasHit = true;
            }

         
        }

    }

    /// <summary>
    /// Reads the green channel as text: "1" turns the block red, "0" counts down one of three
    /// blinks, and each step waits 0.1 s.
    /// </summary>
    IEnumerator Blink()
    {
        Material mat = GetComponent<Renderer>().material;

       
        int blinkAmount = 3;
        while (blinkAmount > 0)
        {
            switch (mat.color.g.ToString())
            {
                case "0":
                    GetComponent<Renderer>().material.color = mat.color;
                    blinkAmount--;
                     yield return new WaitForSeconds(0.1f);
                    break;
                case "1":
                    GetComponent<Renderer>().material.color = Color.red;
                    yield return new WaitForSeconds(0.1f);
                    break;

            }

        }

    }
}
