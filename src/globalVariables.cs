/*
 * Resets the stored run state on start. Then, each frame, it raises Time.timeScale in steps of 0.1
 * as "blockCount" reaches 10, 20, 30, 40 and 50, recording levels 1 to 3 at the first three steps.
 */
using UnityEngine;

public class globalVariables : MonoBehaviour
{
    public int blockCount;
    public Material material;
    public Color color;
    public int ctrl;
    
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetFloat("speedX", 0.0f);
        PlayerPrefs.SetInt("lifes", 3);
        PlayerPrefs.SetInt("blockCount", 0);
        PlayerPrefs.SetInt("level", 0);
        PlayerPrefs.SetInt("gameOver", 0);
        material.SetColor("_Color", Color.black);
    }

    // Update is called once per frame
    void Update()
    {
        // These checks use equality, so the scale holds between thresholds; for example, at 15
        // blocks it stays 1.1 until the count reaches 20.
        if ( PlayerPrefs.GetInt("blockCount") == 0)
        {
            Time.timeScale = 1.0f;
        }

        ctrl = PlayerPrefs.GetInt("controlling");

        if (PlayerPrefs.GetInt("blockCount") == 10)
        {
            Time.timeScale = 1.1f;
            PlayerPrefs.SetInt("level", 1);
        }
        if (PlayerPrefs.GetInt("blockCount") == 20)
        {
            Time.timeScale = 1.2f;
            PlayerPrefs.SetInt("level", 2);
        }
        if (PlayerPrefs.GetInt("blockCount") == 30)
        {
            Time.timeScale = 1.3f;
            PlayerPrefs.SetInt("level", 3);
        }
        if (PlayerPrefs.GetInt("blockCount") == 40)
        {
            Time.timeScale = 1.4f;
        }
        if (PlayerPrefs.GetInt("blockCount") == 50)
        {
            Time.timeScale = 1.5f;
        }
    }
}
