/*
 * Drives one clickable menu object whose behavior is picked by its GameObject name: "play" fades a
 * curtain and loads build index 1, "Sound" flips the stored vol flag and turns, "List" opens a
 * color strip and shifts the shared MenuColor offset, and each color name selects that color or,
 * while locked, shows a price tag. State lives in PlayerPrefs: OnMouseDown writes keys such as
 * vol, MenuColor, qrCode and per-color unlock flags, and Update reads them back to animate
 * rotations, toggle strip children and settle purchases. turn and Update share timeDiff and
 * turning, so a new turn only begins after the previous one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuButtonClick : MonoBehaviour {
    private Quaternion startingRotation;
    private bool volumeSwitch;
    /// <summary>
    /// True while Update is easing this object toward its target rotation; Sound and List clicks
    /// are ignored until it clears.
    /// </summary>
    private bool turning;
    /// <summary>
    /// Whether the List strip is open; picks the Z target of 90 or 0 degrees and whether MenuColor
    /// is lowered or raised by 6.
    /// </summary>
    private bool colorSwitch;

    /// <summary>
    /// Time.time when the current turn began, or 0 when idle; turn only starts a new one from 0.
    /// </summary>
    public float timeDiff;
    public bool addPriceTag;
    public GameObject ColorSwitch;

    private GameObject text;
    private TextMesh priceTagText;
    /// <summary>
    /// Set once the purchase has been settled, so the qrCode deduction runs at most once per object
    /// instance.
    /// </summary>
    private bool setPrice;

    /// <summary>
    /// sourceOK plays when a purchase is settled, sourceFail when a still-locked color is clicked.
    /// </summary>
    private AudioSource sourceOK, sourceFail;

    // Use this for initialization
    void Start()
    {
        turning = false;
        timeDiff = 0f;
        text = null;
        priceTagText = null;

        // The strip starts hidden and is shown again only by a List click.
        if (gameObject.name == "List")
        {
            ColorSwitch.SetActive(false);
        }
        if (gameObject.name == "Sound")
        {
            // Restores the switch to its stored state: vol 1 gives 90 degrees about X and vol 0
            // gives 0, the same targets Update eases toward.
            transform.rotation = Quaternion.Euler(PlayerPrefs.GetInt("vol") * 90f, 0f, 0f);
        }
    }

    void Awake()
    {
        // Awake runs before Start, so both sources are looked up before any click; the named
        // objects must exist in the scene.
        sourceOK = GameObject.Find("kaufen_Ok").GetComponent<AudioSource>();
        sourceFail = GameObject.Find("kaufen_Fail").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {

        // Runs every frame, so a color unlocked by a click is settled on a following frame.
        priceTag();

        if (turning == true && gameObject.name == "Sound")
        {
            Quaternion endRotation;
            if (PlayerPrefs.GetInt("vol") == 1)
            {
                endRotation = Quaternion.Euler(90f, 0f, 0f);
            }
            else
            {
                endRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            // Lerp clamps its factor to 0..1, so with diff growing from 0 the rotation closes in
            // from its current pose and lands on the target after one second; e.g. 0.25 s in, it
            // covers a quarter of the remaining angle this frame.
            float diff = Time.time - timeDiff;
            transform.rotation = Quaternion.Lerp(transform.rotation, endRotation, diff);

            // Resetting timeDiff to 0 lets turn accept the next click.
            if (diff > 1f)
            {
                timeDiff = 0f;
                turning = false;
            }

        }
        if(turning == true && gameObject.name == "List")
        {
            Quaternion endRotation;
            if(colorSwitch == true )
            {
                endRotation = Quaternion.Euler(0f, 0f, 90f);
            }
            else
            {
                endRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            float diff = Time.time - timeDiff;
            transform.rotation = Quaternion.Lerp(transform.rotation, endRotation, diff);

            if (diff > 1f)
            {
                timeDiff = 0f;
                turning = false;
            }

        }


        // MenuColor starts at 0 in menuHandler, drops by 6 when the strip opens and by 3 per
        // goRight; e.g. opening then eight goRight calls gives -6 - 24 = -30, where child 0 is
        // hidden, while at -6 child 1 is hidden.
        if (gameObject.name == "List")
        {
            if (PlayerPrefs.GetInt("MenuColor") == -6)
            {
                ColorSwitch.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                ColorSwitch.transform.GetChild(1).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetInt("MenuColor") == -30)
            {
                ColorSwitch.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                ColorSwitch.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        
    }

    void OnMouseDown()
    {
        if (gameObject.name == "play")
        {
            StartCoroutine(LevelEnde());
        }
        // The flag is flipped before turn so Update eases toward the new value.
        if (gameObject.name == "Sound" && turning == false)
        {
            if(PlayerPrefs.GetInt("vol") == 1)
            {
                PlayerPrefs.SetInt("vol", 0);
            }
            else
            {
                PlayerPrefs.SetInt("vol", 1);
            }
            turn();
        }
        if (gameObject.name == "List" && turning == false)
        {
            if(colorSwitch == false && turning == false )
            {
                ColorSwitch.SetActive(true);
                PlayerPrefs.SetInt("MenuColor", PlayerPrefs.GetInt("MenuColor") - 6); //decrease at first
                colorSwitch = true;
            }
            else
            {
                ColorSwitch.SetActive(false);
                PlayerPrefs.SetInt("MenuColor", PlayerPrefs.GetInt("MenuColor") + 6); //increase at first
                colorSwitch = false;
            }
            turn();
        }
        if (gameObject.name == "Sound_Off")
        {
            PlayerPrefs.SetInt("vol", 0);
        }


        // A qrCode count of 20 or more unlocks the clicked color by storing 1 under its own name;
        // an unlocked color then writes its index, red 0 through black 8, to color, and a locked
        // one plays the fail sound. White is always selectable, and the 20 is deducted later by
        // checkIfAlreadyAvailable, not here.
        switch (gameObject.name)
        {
            // E.g. qrCode 25 on red: red becomes 1, color becomes 0, and on a later frame qrCode
            // drops to 5.
            case "red":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 0);
                else
                    sourceFail.Play();
                break;
            case "blue":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 1);
                else
                    sourceFail.Play();
                break;
            case "green":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 2);
                else
                    sourceFail.Play();
                break;
            case "lime":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 3);
                else
                    sourceFail.Play();
                break;
            case "yellow":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 4);
                else
                    sourceFail.Play();
                break;
            case "orange":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 5);
                else
                    sourceFail.Play();
                break;
            case "cyan":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 6);
                else
                    sourceFail.Play();
                break;
            case "magenta":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 7);
                else
                    sourceFail.Play();
                break;
            case "black":
                if (PlayerPrefs.GetInt("qrCode") > 19)
                    PlayerPrefs.SetInt(gameObject.name, 1);
                if (PlayerPrefs.GetInt(gameObject.name) == 1)
                    PlayerPrefs.SetInt("color", 8);
                else
                    sourceFail.Play();
                break;
            case "white":
                PlayerPrefs.SetInt("color", 9);
                break;
        }
    }

    /// <summary>
    /// While the color's key is 0 it keeps a price tag placed; once the key is nonzero and the
    /// object has more than one child, it plays the OK sound, subtracts 20 from qrCode, hides every
    /// child including the tag, and sets setPrice so this branch cannot repeat on this instance.
    /// </summary>
    private void checkIfAlreadyAvailable()
    {
        if (PlayerPrefs.GetInt(gameObject.name) == 0)
        {
            setPriceTag();
        }
        else if (transform.childCount > 1 && setPrice == false)
        {
            sourceOK.Play();
            PlayerPrefs.SetInt("qrCode", PlayerPrefs.GetInt("qrCode") - 20);
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            setPrice = true;
        }
    }

    private void setPriceTag()
    {
        // addPriceTag guards creation so only one TextMesh is made; if it starts true in the
        // Inspector, priceTagText stays null.
        if (!addPriceTag)
        {
            text = new GameObject();
            priceTagText = text.AddComponent<TextMesh>();
            priceTagText.transform.parent = transform;
            priceTagText.name = "price tag " + gameObject.name;
            priceTagText.text = "20";
            priceTagText.characterSize = 0.1f;
            priceTagText.fontSize = 80;
            priceTagText.anchor = TextAnchor.MiddleCenter;
            addPriceTag = true;
        }

        // Repositioned on every call, 2.5 units up and 2 back from the button in world space, so
        // the tag follows the button.
        priceTagText.transform.position = transform.position + Vector3.up * 2.5f + Vector3.back * 2f;
    }

    /// <summary>
    /// Only the nine buyable colors are checked; white never gets a tag, and any other name does
    /// nothing.
    /// </summary>
    private void priceTag()
    {

        switch (gameObject.name)
        {
            case "red":
                checkIfAlreadyAvailable();
                break;
            case "blue":
                checkIfAlreadyAvailable();
                break;
            case "green":
                checkIfAlreadyAvailable();
                break;
            case "lime":
                checkIfAlreadyAvailable();
                break;
            case "yellow":
                checkIfAlreadyAvailable();
                break;
            case "orange":
                checkIfAlreadyAvailable();
                break;
            case "cyan":
                checkIfAlreadyAvailable();
                break;
            case "magenta":
                checkIfAlreadyAvailable();
                break;
            case "black":
                checkIfAlreadyAvailable();
                break;
            case "white":
                break;
        }
    }

    /// <summary>
    /// The alpha factor is elapsedTime / 0.5, which Color.Lerp clamps, so the Vorhang image is
    /// fully black after half a second and stays black until the loop ends at one second, when
    /// build index 1 is loaded.
    /// </summary>
    IEnumerator LevelEnde()
    {
        float elapsedTime = 0f;
        float totalTime = 0.5f;
        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime;
            GameObject.Find("Vorhang").GetComponent<Image>().color = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), elapsedTime / totalTime);
            yield return null;
        }
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Starts a turn only when idle (timeDiff 0) and records its start time as the base for
    /// Update's easing factor.
    /// </summary>
    public void turn()
    {
        if (timeDiff == 0f)
        {
            timeDiff = Time.time;
            turning = true;
        }
    }

    /// <summary>
    /// Eases toward rotationAmount about X, negated when vol is 0, by a factor of Time.deltaTime *
    /// 10 per frame; Unity's quaternion inequality is approximate, so the loop stops once close and
    /// the last line snaps to the exact target.
    /// </summary>
    IEnumerator Rotate(float rotationAmount)
    {

        Quaternion finalRotation;
        if (PlayerPrefs.GetInt("vol") == 1)
        {
            finalRotation = Quaternion.Euler(rotationAmount, 0, 0);
        }
        else
        {
            finalRotation = Quaternion.Euler(-rotationAmount, 0, 0);
        }

        while (transform.rotation != finalRotation)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, Time.deltaTime * 10);
            yield return 0;
        }

        transform.rotation = finalRotation;

    }
}
