using System.Collections.Generic;
using UnityEngine;

public class miniCubeHandler : MonoBehaviour
{
    public List<GameObject> cubes;
    public bool activate;
    public List<GameObject> miniCubeA;
    public List<Vector3> miniCubeAPos;
    private Vector3 vectorA;
    private Vector3 vectorB;

    private bool spreading;
    public float timeDiff = 0;


    // Start is called before the first frame update
    void Start()
    {
        spreading = false;
        timeDiff = 0f;

        // Expects at least eight children, and the LineRenderer loop below relies on all eight.
        for (int i = 0; i < 8; i++)
        {
            miniCubeA.Add(transform.GetChild(i).gameObject);
            miniCubeAPos.Add(transform.GetChild(i).localPosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.positionCount = 16;
        for (int i = 0; i < lineRenderer.positionCount; i += 2)
        {
            lineRenderer.SetPosition(i, miniCubeA[i / 2].transform.position);
        }

        for (int i = 1; i < lineRenderer.positionCount; i += 2)
        {
            lineRenderer.SetPosition(i, transform.position);
        }


        if (spreading == true)
        {
            for (int i = 0; i < 8; i++)
            {
                // The Lerp weight is the time since Oscillate, clamped to 1, so the cubes spread to
                // seven times their rest offset in one second.
                transform.GetChild(i).localPosition = Vector3.Lerp(miniCubeAPos[i], miniCubeAPos[i] * 7, Time.time - timeDiff);
            }
        }
    }

    public void Oscillate()
    {
        // timeDiff 0 marks the not-yet-triggered state, so later calls do not restart the spread.
        if (timeDiff == 0)
        {
            timeDiff = Time.time;
            spreading = true;
        }
    }
}
