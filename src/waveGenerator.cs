/*
 * Builds amountOfCubes cubes as children sharing this object's material, then every frame places
 * them along a sine wave and draws the line renderer through them.
 */
using UnityEngine;

public class waveGenerator : MonoBehaviour {

    GameObject cube;

    public int amountOfCubes;
    public float sizeOfCubes;
    public float offsetZ;
    public float streching;
    public float offsetX;

    public Material material;


	// Use this for initialization
	void Start () {
        material = GetComponent<MeshRenderer>().material;
        createCube();
	}
	
	// Update is called once per frame
	void Update () {
        oscillate();
        fillLineRenderer();
	}

    private void createCube()
    {
        for (int i = 0; i < amountOfCubes; i++)
        {
            cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.name = "cube" + i;
            cube.transform.SetParent(gameObject.transform);
            cube.transform.localScale = Vector3.one * sizeOfCubes;
            cube.GetComponent<MeshRenderer>().material = material;
        }
    }

    private void oscillate()
    {
        for (int i = 0; i < amountOfCubes; i++)
        {
            float x = streching * i;
            // World position: x steps by streching from offsetX and y is sin(i + time), so
            // neighbours are one radian out of phase; e.g. streching 0.5, offsetX -2 and i 4 give
            // x = 0.
            transform.GetChild(i).transform.position = new Vector3(x + offsetX, Mathf.Sin(i + Time.time), offsetZ);
        }
    }

    private void fillLineRenderer()
    {
        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
        // Reads children 0 to amountOfCubes - 1, the same ones oscillate has just moved.
        lineRenderer.positionCount = amountOfCubes;
        for (int i = 0; i < amountOfCubes; i++)
        {
            lineRenderer.SetPosition(i, transform.GetChild(i).transform.position);
        }
    }
}
