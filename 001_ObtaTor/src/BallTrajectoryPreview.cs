using System.Collections.Generic;
using UnityEngine;

public class BallTrajectoryPreview : MonoBehaviour
{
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

            // The launch speed of a shot: the cannon pushes with twice its force for one physics step.
            Vector3 v = cannon.aimTransform.forward * (cannon.force * 2 * Time.fixedDeltaTime);
            // The next marker sits spacing later along the flight, so spacing 0.1 gives t = 0, 0.1, 0.2.
            float t = (i + 1) * spacing;
            p = transform.position + v * t + 0.5f * t * t * Physics.gravity;
        }
    }
}
