using System.Collections.Generic;
using UnityEngine;

public class BallTrajectoryPreview : MonoBehaviour
{
    private const float DELTA = 0.01f;

    public float spacing;
    public int numObjects;
    public GameObject objectPrefab;

    private Cannon cannon;
    private List<Transform> objects;

    private void Start()
    {
        cannon = FindObjectOfType<Cannon>();
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.L))
            CreateObjects();
    }

    private void CreateObjects()
    {
        // Runs every frame L is held, so the old markers are destroyed before rebuilding.
        if (objects != null)
        {
            foreach (Transform t in objects)
            {
                Destroy(t.gameObject);
            }

            objects.Clear();
            objects = null;
        }

        objects = new List<Transform>();
        Vector2 p = transform.position;

        for (int i = 0; i < numObjects; i++)
        {
            var go = Instantiate(objectPrefab, transform);
            objects.Add(go.transform);
            // Each marker takes the point computed in the previous iteration, so the first one
            // sits at this transform.
            go.transform.position = p;

            Vector3 v = cannon.aimTransform.forward;
            // t grows by spacing per marker, so spacing 0.1 gives t = 0, 0.1, 0.2.
            float t = i * spacing;
            p = transform.position + v * t + t * (t - DELTA) * Physics.gravity + Physics.gravity;
        }
    }
}
