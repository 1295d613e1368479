/*
 * Spins a wall about Y at rotateSpeed degrees per second, drifts it left at the speedX pref, and
 * redraws a line through its first eight children each frame; createSwitch clones it at a fixed
 * spawn point.
 */
using UnityEngine;

public class switchWallHandler : MonoBehaviour {

    public float rotateSpeed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();

        for (int i = 0; i < 8; i++)
        {
            lineRenderer.SetPosition(i, transform.GetChild(i).transform.position);
        }

        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);

        transform.position += Vector3.left * Time.deltaTime * PlayerPrefs.GetFloat("speedX");

	}

    public void createSwitch()
    {
        GameObject clone = Instantiate(gameObject);
        clone.transform.position = new Vector3(10f, 0f, 4.5f);
    }
}
