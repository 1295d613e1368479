/*
 * Each frame, switches this object's material and the main camera's background between two looks,
 * chosen by the stored "controlling" flag. When the flag is not 1, it uses the colorData color on
 * a dark gray background; when it is 1, it uses gray on gray. The current colors are mirrored into
 * public fields.
 */
using UnityEngine;

public class colorHandler : MonoBehaviour
{
    public Color color0 = new Color(1, 1, 1);
    public Color color1 = new Color(0, 0, 0);
    public Color color2 = new Color(0.2f, 0.2f, 0.2f);
    public Color color3 = new Color(0.5f, 0.5f, 0.5f);
    public static string materialColour;
    public Color currentColour;
    public Color currentColour2;

    private string lastMaterialColour;
    public colorData colorData;

    // Start is called before the first frame update
    void Start()
    {
        // This needs objects named "Game Controller Object", carrying colorData, and "Main
        // Camera"; GameObject.Find returns null when no object has the name.
        colorData = GameObject.Find("Game Controller Object").GetComponent<colorData>();
        currentColour = GetComponent<Renderer>().material.color;
        currentColour2 = GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor;
    }

    float t;

    // Update is called once per frame
    void Update()
    {
        if(PlayerPrefs.GetInt("controlling") == 1)
        {
            materialColour = "color1";
        }
        else
        {
            materialColour = "color0";
        }

        // Resets the timer t whenever the chosen look changes, such as on each flip of
        // "controlling".
        if (lastMaterialColour != materialColour)
        {
            t = 0;
            lastMaterialColour = materialColour;
        }

        t += Time.deltaTime;

        if (materialColour == "color0")
        {
            GetComponent<Renderer>().material.color = colorData.color;
            GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = new Color(0.2f, 0.2f, 0.2f);
            currentColour = colorData.color;
            currentColour2 = color2;
        }

        if (materialColour == "color1")
        {
            GetComponent<Renderer>().material.color = Color.gray;
            GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = Color.gray;
            currentColour = Color.gray;
            currentColour2 = color3;
        }
    }
}
