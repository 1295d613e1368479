/*
 * Each frame, maps the stored "color" index 0 to 9 to the public color that other scripts read,
 * and tints this object's own material according to its object name.
 */
using UnityEngine;

public class colorData : MonoBehaviour
{
    public Color color;

    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so a fresh install selects
        // case 0; introHandler presets index 9 on a first launch. Any other value matches no case
        // and leaves color unchanged.
        switch (PlayerPrefs.GetInt("color"))
        {
            case 0:
                color = new Color(0.9f, 0.45f, 0.45f);
                break;
            case 1:
                color = new Color(0.4f, 0.7f, 0.9f);
                break;
            case 2:
                color = new Color(0.0f, 0.6f, 0.5f);
                break;
            case 3:
                color = new Color(0.8f, 0.9f, 0.2f);
                break;
            case 4:
                color = new Color(1.0f, 0.9f, 0.23f);
                break;
            case 5:
                color = new Color(1.0f, 0.34f, 0.13f);
                break;
            case 6:
                color = Color.cyan;
                break;
            case 7:
                color = Color.magenta;
                break;
            case 8:
                color = Color.black;
                break;
            case 9:
                color = Color.white;
                break;
        }

        // Names outside this list leave the material untouched. Renderer.material creates a
        // per-object material instance on first access, so this tint does not spread to other
        // objects sharing the material.
        switch (gameObject.name)
        {
            case "red":
                GetComponent<Renderer>().material.color = new Color(0.9f, 0.45f, 0.45f);
                break;
            case "blue":
                GetComponent<Renderer>().material.color = new Color(0.4f, 0.7f, 0.9f);
                break;
            case "green":
                GetComponent<Renderer>().material.color = new Color(0.0f, 0.6f, 0.5f);
                break;
            case "lime":
                GetComponent<Renderer>().material.color = new Color(0.8f, 0.9f, 0.6f);
                break;
            case "yellow":
                GetComponent<Renderer>().material.color = new Color(1.0f, 0.9f, 0.23f);
                break;
            case "orange":
                GetComponent<Renderer>().material.color = new Color(1.0f, 0.34f, 0.13f);
                break;
            case "cyan":
                GetComponent<Renderer>().material.color = Color.cyan;
                break;
            case "magenta":
                GetComponent<Renderer>().material.color = Color.magenta;
                break;
            case "black":
                GetComponent<Renderer>().material.color = Color.black;
                break;
            case "white":
                GetComponent<Renderer>().material.color = Color.white;
                break;
        }
    }
}
