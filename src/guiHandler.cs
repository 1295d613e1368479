using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class guiHandler : MonoBehaviour
{
    GameObject connection3;
    GameObject connection2;
    GameObject connection1;

    public AudioSource source;

    bool gameOverSound = false;

    public TextMesh score;
    public TextMesh best;
    public TextMesh qrCode;

    /// <summary>
    /// GameObject.Find returns only active objects, so the three life markers must be active when
    /// the scene starts.
    /// </summary>
    void Start()
    {
        StartCoroutine(LevelBeginn());
        connection3 = GameObject.Find("connection3");
        connection2 = GameObject.Find("connection2");
        connection1 = GameObject.Find("connection1");
    }

    /// <summary>
    /// Awake runs before Start and Update, so source is set before the game-over sound can play. It
    /// replaces any AudioSource assigned in the Inspector.
    /// </summary>
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }


    void Update()
    {
        if (PlayerPrefs.GetInt("gameOver") == 1) // Wenn Game over
        {
            score.text = (PlayerPrefs.GetInt("blockCount")).ToString(); // Setze Score - Text - auf Wert von blockCount (Anzahl gespawnter Blöcke)
            this.transform.GetChild(1).GetComponent<Text>().text = string.Empty; // Setze Standard Text von Score auf nichts

            // The stored highscore is only ever raised, never lowered.
            if (PlayerPrefs.GetInt("blockCount") > PlayerPrefs.GetInt("highscore")) // Wenn Anzahl Blöcke größer Highscore...
            {
                PlayerPrefs.SetInt("highscore", PlayerPrefs.GetInt("blockCount")); // Setze neuen Highscore
            }

            best.text = " " + (PlayerPrefs.GetInt("highscore")).ToString(); // Text von best (bestes Ergebnis) auf Highscore – vor ein Leerzeichen einfügen
            qrCode.text = " " + (PlayerPrefs.GetInt("qrCode")).ToString(); // Text von qrCode auf gespeicherten qrCode-Wert – vor ein Leerzeichen einfügen


            connection3.SetActive(false); // Bei Game over alle Leben ausblenden
            connection2.SetActive(false);
            connection1.SetActive(false);

            // This branch runs every frame while gameOver is 1, and the flag keeps the sound to
            // one play per component instance.
            if (!gameOverSound)// Einmal Game-over-Sound abspielen
            {
                source.Play();
                gameOverSound = true;
            }
        }

        else   // Wenn kein Game over
        {
            if (PlayerPrefs.GetInt("blockCount") != 0)
            {
                this.transform.GetChild(1).GetComponent<Text>().text = (PlayerPrefs.GetInt("blockCount")).ToString(); // Wert von blockCount in Szene's Score - Text
                score.text = string.Empty; // Game over - Score auf nichts setzen 
            }

            switch (PlayerPrefs.GetInt("lifes")) // Anzeige für Leben in der Szene
            {
                case 3:
                    connection3.SetActive(true);
                    connection2.SetActive(true);
                    connection1.SetActive(true);
                    break;
                case 2:
                    connection3.SetActive(false);
                    connection2.SetActive(true);
                    connection1.SetActive(true);
                    break;
                case 1:
                    connection3.SetActive(false);
                    connection2.SetActive(false);
                    connection1.SetActive(true);
                    break;
                case 0:
                    connection3.SetActive(false);
                    connection2.SetActive(false);
                    connection1.SetActive(false);
                    // The next frame then takes the game-over branch. Life values outside 0 to 3
                    // leave the markers unchanged.
                    PlayerPrefs.SetInt("gameOver", 1); // Bei 0 Leben Game over
                    break;
            }

        }

    }

    IEnumerator LevelBeginn() // Animation zum Szenenstart
    {
        float elapsedTime = 0f;
        float totalTime = 0.5f;

        while (elapsedTime < 1)
        {
            elapsedTime += Time.deltaTime;
            // Color.Lerp clamps its factor, so with totalTime 0.5 the black overlay reaches alpha
            // 0 after 0.5 s (at 0.25 s alpha is 0.5). The overlay must be the last child of this
            // object.
            this.transform.GetChild(this.transform.childCount - 1).GetComponent<Image>().color = Color.Lerp(new Color(0f, 0f, 0f, 1), new Color(0f, 0f, 0f, 0), (elapsedTime / totalTime));
            yield return null;
        }
    }

}
