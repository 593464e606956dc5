/*
 * Spawns a ball from the game controller's prefab on each Space press.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour
{
    public Vector2 velocity;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
            Spawn();
    }

    private void Spawn()
    {
        var go = Instantiate(StaticHelper.gameController.ballPrefab);
        var ball = go.GetComponent<Ball>();
        // Offsets the ball within 0.1 units in XY; the Vector2 velocity passes as a Vector3 with a
        // z of 0.
        ball.transform.position = transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * 0.1f;
        ball.SetVelocity(velocity);
    }
}
