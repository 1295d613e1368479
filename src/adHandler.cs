/*
 * Counts game starts in the stored "gamesPlayed" value. After a stored game over on a nonzero
 * multiple of five, it starts one coroutine that initializes ads, polls each frame until "video"
 * is ready, and then shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class adHandler : MonoBehaviour
{
    private bool adPlayed;

    // Start is called before the first frame update
    void Start()
    {
        adPlayed = false;
        PlayerPrefs.SetInt("gamesPlayed", PlayerPrefs.GetInt("gamesPlayed") + 1);
    }

    // Update is called once per frame
    void Update()
    {
        // adPlayed limits this to one ad per object lifetime; for example, counts 5 and 10
        // qualify, and 6 does not.
        if (adPlayed == false && PlayerPrefs.GetInt("gamesPlayed") != 0 && PlayerPrefs.GetInt("gamesPlayed") % 5 == 0 && PlayerPrefs.GetInt("gameOver") == 1)
        {
            Debug.Log("Add");
            StartCoroutine(ShowAd());
            adPlayed = true;
        }
    }

    IEnumerator ShowAd()
    {
        Advertisement.Initialize("YOUR_GAME_ID", true);

        while (!Advertisement.IsReady("video"))
        {
            yield return null;
        }

        Debug.Log("Show");
        Advertisement.Show("video");
    }

}
