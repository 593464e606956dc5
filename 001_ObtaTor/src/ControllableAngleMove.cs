using Lean.Touch;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class ControllableAngleMove : Controllable
{
	public Rigidbody target;

	[Range(360, 360)]
	public float angle = 360.0f;

	[Range(-10, 10)]
	public float radius;

	public bool   rotate;

	private Vector2 startWorldOffset;
	private float   startRotation;
	private float   startAngle;

	[Header("Visual")]
	public SphereCollider touchCollider;
	public Transform      touchVisual;

	[SerializeField]
	private LineRenderer lineRenderer;

	private void Awake()
	{
		startWorldOffset   = new Vector2(transform.position.x, transform.position.y);
		startRotation      = target.transform.rotation.eulerAngles.z;
		startAngle         = angle;

		touchCollider.radius  = radius;
		touchVisual.localScale = new Vector3(radius, radius, 1);

		UpdateLineRenderer();
	}

    public override void OnFingerDown(LeanFinger finger)
    {
        Color white = Color.white;

		if (MaterialColorSet) baseColor = white;
    }	

    public override void OnFingerHeld(LeanFinger finger)
    {
        touchCollider.enabled = false;
		Vector3 worldPos      = GetWorldPositionOnScenePlane(finger.ScreenPosition, transform.position.z);

		GameInput.Instance.OnMoveUpdate(new Vector2(
		   finger.LastScreenPosition.x - finger.StartScreenPosition.x,
		   finger.LastScreenPosition.y - finger.StartScreenPosition.y
		));

		Vector2 finalPos = FindNearestPointOnLine(new Vector2(worldPos.x, worldPos.y));

		if (gameObject.activeInHierarchy)
			MoveTargetToPoint(finalPos, false);

		touchCollider.enabled = true;
    }

    public override void OnFingerUp(LeanFinger finger)
    {
        touchCollider.enabled = true;

		if (MaterialColorSet) baseColor = originalColor;
    }	

	private void MoveTargetToPoint(Vector2 nearestPointOnLine, bool viaRigidbody = true)
	{
		// Move nearest to angle (go via rigidbody because we must trigger ballcontroller to respond to intercollisions with ball and other target.

		if (viaRigidbody)
		{
			target.MovePosition(new Vector3(nearestPointOnLine.x, nearestPointOnLine.y, target.transform.position.z));
		}
		else
		{
			target.transform.position = new Vector3(nearestPointOnLine.x, nearestPointOnLine.y, target.transform.position.z);
		}
	}

	public override void Randomize()
	{
		float randLength = 0.5f;

		Vector2 newPos = new Vector2(
		  transform.localPosition.x + (randLength - Random.Range(randLength, randLength * 2)) * (Random.value > 0.5f ? 1 : -1),
		  transform.localPosition.y + (randLength - Random.Range(randLength, randLength * 2)) * (Random.value > 0.5f ? 1 : -1)
	   );

		angle = startAngle + (-90.0f + Random.Range(0.0f, 180.0f));

		transform.SetLocalX(newPos.x);
		transform.SetLocalY(newPos.y + 2);

		ClampTargetPosition();
	}

	private void Update()
	{
		if (Application.isEditor && !Application.isPlaying)
			OnValidate();
		
		GameObject nearestPoint = target.transform.FindDeepChild("NearestPoint").gameObject;
		target.gameObject.SetActive(isActiveAndEnabled);
		nearestPoint.SetActive(isActiveAndEnabled);
	}

	private void OnValidate()
	{
		lineRenderer = GetComponent<LineRenderer>();

		touchVisual.localScale = new Vector3(radius, radius, 1);
		touchCollider.radius   = radius;

		UpdateLineRenderer();
	}

	private Vector2 FindNearestPointOnLine(Vector2 point)
	{
		float a = GetAngleFromWorldPoint(point);

		return FindNearestPointOnLine(a);
	}

	// returns angle sent from left to right side (360 -> 180 -> 0)
	private float GetAngleFromWorldPoint(Vector2 point)
	{
		float a = (float)(360 - ((Mathf.Atan2(point.y - startWorldOffset.y, point.x - startWorldOffset.x) * Mathf.Rad2Deg) - (startAngle < 0 ? 45 : -45)));
		
		return a;
	}

	// returns nearest point on line sent from left to right side (360 -> 180 -> 0)
	private Vector2 FindNearestPointOnLine(float a)
	{
		Vector2 nearestPoint = new Vector2(radius * Mathf.Cos(a * Mathf.Deg2Rad), radius * Mathf.Sin(a * Mathf.Deg2Rad));

		nearestPoint += new Vector2(transform.position.x, transform.position.y); 

		return nearestPoint;
	}

	private void OnDrawGizmos()
	{
#if UNITY_EDITOR
		Handles.color = Color.yellow;
		Handles.DrawWireArc(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 0), angle, radius);
#endif
	}

	private void UpdateVisual()
	{
	}

	private void ClampTargetPosition()
	{
		Vector2 nearestPoint = FindNearestPointOnLine(new Vector2(target.transform.position.x, target.transform.position.y));
		target.transform.position = new Vector3(nearestPoint.x, nearestPoint.y, target.transform.position.z);
	}

	private void UpdateLineRenderer()
    {
		if (lineRenderer != null)
        {
			lineRenderer.positionCount = 2;
			lineRenderer.loop = true;
			lineRenderer.startWidth = .2f;
			lineRenderer.endWidth = .2f;

			Vector3 startPos = transform.position;
			Vector3 endPos = new Vector3(startPos.x, startPos.y + radius, startPos.z);

			if (Application.isPlaying)
            {
				Vector3 from = startPos - endPos;
				Vector3 to = target.transform.position - startPos;

				float angle = Vector2.Angle(from, to);

				if (target.position.x > transform.position.x)
					angle *= -1;

				endPos = endPos.RotateAround(startPos, angle);
			}

			lineRenderer.SetPosition(0, startPos);
			lineRenderer.SetPosition(1, endPos);
		}
    }
}
