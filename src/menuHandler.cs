/*
 * Lays out the end-of-game menu: Start hides its children and the stats object and zeroes
 * MenuColor, and once the gameOver pref is 1 Update shows them, bobs the children in a row
 * threaded by a line renderer, and halts the player and the scrolling walls. goRight and goLeft
 * shift MenuColor by 3, which slides that row sideways.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class menuHandler : MonoBehaviour {

    public List<GameObject> pos = new List<GameObject>();
    public int posCount;
    public float offsetX;
    public int step;
    public GameObject stats;
    public Vector3 statsPos;

	// Use this for initialization
	void Start () {
        step = 0;
        statsPos = stats.transform.position;
        offsetX = 0f;
        PlayerPrefs.SetInt("MenuColor", 0);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        stats.SetActive(false);
    }

    void Update()
    {
        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
        if(PlayerPrefs.GetInt("gameOver") == 1)
        {
            lineRenderer.enabled = true;
            stats.SetActive(true);
            LineRenderer stat = stats.GetComponent<LineRenderer>();
            for(int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            // The last child stays out of the row and is only tinted half-transparent black below.
            for(int i = 0; i < transform.childCount-1; i++)
            {
                lineRenderer.SetPosition(i, transform.GetChild(i).position);
                // Children sit 3 units apart, so each goRight (MenuColor -3) moves the row one
                // slot left; e.g. child 2 with MenuColor -6 and offsetX 0 lands at x = 6 - 5.5 - 6
                // = -5.5.
                transform.GetChild(i).transform.position = new Vector3(i * 3 - 5.5f + offsetX + PlayerPrefs.GetInt("MenuColor"), Mathf.Cos(i + Time.time) - 2f, 0.5f);
            }
            for(int i = 0; i < stats.transform.childCount; i++)
            {
                stat.SetPosition(i + 1, stats.transform.GetChild(i).position);
                stats.transform.GetChild(i).transform.position = new Vector3(i * 4 - 1, Mathf.Sin(i + Time.time) + 6f, 0.5f);
            }
            // Points 1 and 2 come from the first two stats children; points 0 and 3 extend each of
            // them 10 units straight up.
            stat.SetPosition(0, stat.GetPosition(1) + Vector3.up * 10f);
            stat.SetPosition(3, stat.GetPosition(2) + Vector3.up * 10);
            // A speedX of 0 stops switchWallHandler objects drifting left.
            PlayerPrefs.SetFloat("speedX", 0);
            GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic = true;
            GameObject.Find("Player").GetComponent<LineRenderer>().enabled = false;
            transform.GetChild(transform.childCount - 1).GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.5f);
        }
        else
        {
            lineRenderer.enabled = false;
        }
        
    }

    public void goRight()
    {
        step++;
        PlayerPrefs.SetInt("MenuColor", PlayerPrefs.GetInt("MenuColor") - 3);
    }
    
    public void goLeft()
    {
        step--;
        PlayerPrefs.SetInt("MenuColor", PlayerPrefs.GetInt("MenuColor") + 3);
    }
}
