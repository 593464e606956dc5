/*
 * Moves a camera smoothly after a target in LateUpdate, keeping the offset recorded in Start and
 * following only the axes switched on. The Inspector buttons can record a new offset or return the
 * camera to its starting position.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	private void Start()
	{
		bool flag = this.Target == null;
		if (flag)
		{
			// With no target, the camera's own position is stored as the offset.
			this.distance = base.transform.position;
		}
		else
		{
			this.distance = base.transform.position - this.Target.transform.position;
		}
		this._StartPosition = base.transform.position;
	}

	private void LateUpdate()
	{
		bool flag = this.lookAt && this.Target != null;
		if (flag)
		{
			base.transform.LookAt(this.Target.transform);
		}
		bool flag2 = this.Target != null;
		if (flag2)
		{
			Vector3 position = base.transform.position;
			// X follows only forward: with the camera at x 5, a target at 7 gives 7, while a
			// target at 3 keeps 5.
			float num = (this._FollowX && this.Target.transform.position.x > this.transform.position.x) ? this.Target.transform.position.x : position.x;
			float num2 = this._FollowY ? this.Target.transform.position.y : position.y;
			float num3 = this._FollowZ ? this.Target.transform.position.z : position.z;
			// The lerp factor is deltaTime times _FollowSpeed, so a speed of 0 leaves the camera
			// still.
			base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(num, num2, num3) + this.distance, Time.deltaTime * this._FollowSpeed);
		}
	}

	[Button]
	private void Recalculate()
	{
		bool flag = this.Target == null;
		if (!flag)
		{
			this.distance = base.transform.position - this.Target.transform.position;
		}
	}

	[Button]
	private void Reposition()
	{
		// _StartPosition is recorded once in Start, so this only has a value after the component
		// has started.
		base.transform.position = this._StartPosition;
	}

	public GameObject Target;

	public Vector3 distance;

	[SerializeField]
	private bool _FollowX;

	[SerializeField]
	private bool _FollowY;

	[SerializeField]
	private bool _FollowZ;

	public bool lookAt = false;

	[SerializeField]
	private float _LookAtStrength;

	[SerializeField]
	private float _FollowXStrength;

	[SerializeField]
	private float _FollowYStrength;

	[SerializeField]
	private float _FollowZStrength;

	public float _FollowSpeed = 0f;

	private Vector3 _StartPosition;
}
