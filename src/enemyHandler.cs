/*
 * Drives an enemy built from child points. Each frame it pins the children at five times their
 * starting offsets, spins the group, draws spokes to the center, and slides the parent left at the
 * stored "speedX". createEnemy clones the parent at a random height, and touching a "delete"
 * object destroys this one.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemyHandler : MonoBehaviour
{
    public List<Vector3> startPositions;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i<transform.childCount; i++)
        {
            startPositions.Add(transform.GetChild(i).transform.localPosition * 5);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i<transform.childCount; i++)
        {
            transform.GetChild(i).transform.localPosition = startPositions[i];
        }

        transform.Rotate(Vector3.one * Time.deltaTime * 50);

        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        // Sixteen points make eight child-to-center pairs: even indices take child i/2, and odd
        // indices take the center, so at least eight children are needed.
        lineRenderer.positionCount = 16;
        for (int i = 0; i < lineRenderer.positionCount; i+=2)
        {
            lineRenderer.SetPosition(i, transform.GetChild(i / 2).transform.position);
        }

        for (int i = 1; i < lineRenderer.positionCount; i += 2)
        {
            lineRenderer.SetPosition(i, transform.position);
        }

        transform.parent.position += Vector3.left * Time.deltaTime * PlayerPrefs.GetFloat("speedX");
    }

    public void createEnemy()
    {
        GameObject clone = Instantiate(transform.parent.gameObject);
        clone.transform.position = new Vector3(10, Random.Range(-1.0f, 5.0f), 0);
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.name == "Player")
        {
            Debug.Log("Tod");
        }

        if (other.gameObject.name.Contains("delete"))
        {
            Destroy(gameObject);
        }
    }
}
