/*
 * A spinning QR-code pickup that scrolls left at the shared "speedX" rate from PlayerPrefs.
 * blockHandler calls createQRCode on the scene's QR object, which clones it into a rising row of
 * one to three pickups at a random height. Touching one plays a sound, raises the "qrCode" count
 * and hides it while it keeps moving. A "delete" trigger destroys it.
 */
using UnityEngine;

public class qrCodeHandler : MonoBehaviour
{
    public float rotateSpeed;
    public AudioSource source;
    // Start is called before the first frame update

    bool collided = false;
    void Start()
    {

    }


    // Use this for initialization
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);

       
            transform.position += Vector3.left * Time.deltaTime * PlayerPrefs.GetFloat("speedX");
       
    }

    public void createQRCode()
    {
        // The integer Range excludes its upper bound, so ranQR is 1, 2 or 3. Example: 3 with ranY
        // 1 places pickups at (6.5, 1), (7.5, 1.5) and (8.5, 2).
        int ranQR = Random.Range(1, 4);
        float ranY = Random.Range(-3f, 3f);
        switch (ranQR)
        {
            case 1:
                GameObject QR = Instantiate(this.gameObject);
                QR.transform.position = new Vector3(7.5f, ranY, 4.5f);


                break;
            case 2:
                GameObject QR2a = Instantiate(this.gameObject);
                QR2a.transform.position = new Vector3(6.5f, ranY, 4.5f);

                GameObject QR2b = Instantiate(this.gameObject);
                QR2b.transform.position = new Vector3(8.5f, ranY + 0.5f, 4.5f);

                break;
            case 3:
                GameObject QR3a = Instantiate(this.gameObject);
                QR3a.transform.position = new Vector3(6.5f, ranY, 4.5f);

                GameObject QR3b = Instantiate(this.gameObject);
                QR3b.transform.position = new Vector3(7.5f, ranY + 0.5f, 4.5f);

                GameObject QR3c = Instantiate(this.gameObject);
                QR3c.transform.position = new Vector3(8.5f, ranY + 1, 4.5f);

                break;
        }



    }

    /// <summary>
    /// collided makes each pickup count once. It is hidden rather than destroyed, so it keeps
    /// scrolling until a "delete" trigger removes it. Every child must hold a SpriteRenderer, or
    /// the loop throws.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            if (collided == false)
            {
                source.Play();
                PlayerPrefs.SetInt("qrCode", PlayerPrefs.GetInt("qrCode") + 1);

                GetComponent<MeshRenderer>().enabled = false;

                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
                collided = true;
            }

        }
        if (other.gameObject.name.Contains("delete"))
        {
            Destroy(this.gameObject);
        }

    }


}
