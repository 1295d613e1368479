/*
 * Runs the tutorial scene: the panel fades in from black, each OK click slides the tutorial strip
 * 10 units further left, and the fifth click starts a fade-out that loads build index 1. count and
 * step carry the progress between clicks and Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class tutorialHandler : MonoBehaviour {

    private GameObject tutorial;
    private Image panel;
    public int count;
    public float step;
    

	// Use this for initialization
	void Start () {
        panel = GameObject.Find("Panel").GetComponent<Image>();
        StartCoroutine(LevelBeginn());
        tutorial = GameObject.Find("Tutorial");
        count = 0;
        PlayerPrefs.SetInt("tutorial", 1);

    }
	
	// Update is called once per frame
	void Update () {
        // Counting past 5 starts the fade-out only once.
        if(count == 5)
        {
            count++;
            StartCoroutine(LevelEnde());
        }
	}

    public void okClicked()
    {
        // step accumulates, so each target is absolute: the third click aims at x = -30.
        step += 10;
        StartCoroutine(stepLeft(step));
        count++;
    }

    private IEnumerator stepLeft(float st)
    {
        float elapsedTime = 0f;
        float introTime = 1f;
        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime;
            // Lerp from the current position with a factor that reaches 1 after one second lands
            // exactly on the target when the loop ends.
            tutorial.transform.position =  Vector3.Lerp(tutorial.transform.position, Vector3.left * st, elapsedTime / introTime);
            yield return null;
        }
    }

    private IEnumerator LevelBeginn()
    {
        float elapsedTime = 0f;
        float introTime = 1f;
        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime;
            panel.color = Color.Lerp(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), elapsedTime / introTime);
            yield return null;
        }
    }

    private IEnumerator LevelEnde()
    {
        float elapsedTime = 0f;
        float introTime = 1f;
        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime;
            panel.color = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), elapsedTime / introTime);
            yield return null;
        }
        Application.LoadLevel(1);
    }
}
