/*
 * Fades a "Panel" image from opaque black to clear over one second. A second coroutine, started
 * alongside it, waits five seconds, fades back to black, and loads scene 2 when "tutorial" is 0 or
 * unset, or scene 1 otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class introHandler : MonoBehaviour
{
    private Image panel;
    private bool fadeOut;

    // Start is called before the first frame update
    void Start()
    {
        panel = GameObject.Find("Panel").GetComponent<Image>();

        // On a first launch, with no games counted yet, this presets color index 9, which
        // colorData maps to white.
        if(PlayerPrefs.GetInt("gamesPlayed") == 0)
        {
            PlayerPrefs.SetInt("color", 9);
        }

        StartCoroutine(LevelBeginn());
        StartCoroutine(LevelEnde());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LevelBeginn()
    {
        float elapsedTime = 0.0f;
        float introTime = 1.0f;
        // Color.Lerp clamps its weight to 1, so a long final frame still ends exactly on the
        // target color.
        while (elapsedTime < 1.0f)
        {
            elapsedTime += Time.deltaTime;
            panel.color = Color.Lerp(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), elapsedTime / introTime);
            yield return null;
        }
    }

    IEnumerator LevelEnde()
    {
        yield return new WaitForSeconds(5.0f);
        float elapsedTime = 0.0f;
        float introTime = 1.0f;
        while (elapsedTime < 1.0f)
        {
            elapsedTime += Time.deltaTime;
            panel.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), elapsedTime / introTime);
            yield return null;
        }

        if (PlayerPrefs.GetInt("tutorial") == 0)
        {
            Application.LoadLevel(2);
        }
        else
        {
            Application.LoadLevel(1);
        }
    }
}
