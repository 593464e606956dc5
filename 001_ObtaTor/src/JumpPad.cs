/*
 * Launch pad that redirects a ball entering its trigger, with a bounce formula and a punch
 * animation for its visual.
 */
using DG.Tweening;
using UnityEngine;

[SelectionBase]
public class JumpPad : MonoBehaviour {
	public float force;
	[Range(0, 3)]
	public float bounciness;
	public Transform visual;
	Vector3 lastCollisionPoint;
	Vector3 lastImpulse;

	void OnTriggerEnter(Collider other) {
		Ball ball = other.GetComponentInParent<Ball>();
		if (!ball) return;
		if (StaticHelper.audio && StaticHelper.audio.jumpPad) StaticHelper.audio.jumpPad.Play();
		// Horizontal velocity is replaced by the pad's forward direction at speed 15. Vertical
		// velocity is not set here.
		ball.ControlVelocityZ(transform.forward.z * 15);
		ball.ControlVelocityX(transform.forward.x * 15);
	}

	public Vector3 SolveVelocity(Vector3 velocity) {
		// Reflects the velocity about visual.forward, then keeps a share of it. At speed 7.5 the
		// factor is 0.5, so a bounciness of 1 keeps half. A bounciness of 2 or more keeps all of
		// it, because Lerp clamps its factor at 1.
		var reflectH = Vector3.Reflect(velocity, visual.forward);
		var lerpFactor = Mathf.InverseLerp(0, 15, reflectH.magnitude);
		var outVel = Vector3.Lerp(Vector3.zero, reflectH, lerpFactor * bounciness);
		outVel += visual.forward * force;
		return outVel;
	}
	
	Sequence seq;
	void PlayAnimation() {
		visual.DOComplete();
		// A bounciness above 1 is clamped to 1, which gives the strongest punch of 4 and the
		// lowest elasticity of 0.3.
		var lerpFactor = Mathf.InverseLerp(0, 1, bounciness);
		var strength = Mathf.Lerp(0.4f, 4, lerpFactor);
		var elasticity = Mathf.Lerp(1, 0.3f, lerpFactor);
		var dir = new Vector3(1f, -strength, 1f);
		var ogPos = visual.transform.localPosition;
		seq = DOTween.Sequence();
		seq.Append(visual.transform.DOLocalPunchPosition(-dir * 0.25f, 0.07f, 1, elasticity).SetEase(Ease.OutQuad));
		seq.Append(visual.transform.DOLocalPunchPosition(dir * 0.25f, 0.07f, 1, elasticity).SetEase(Ease.OutQuad));
		seq.Insert(0, visual.transform.DOLocalMove(ogPos, 0.28f).SetEase(Ease.OutQuad));
		seq.Play();
	}

	void OnDrawGizmos() {
		
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, 0.3f);
		Gizmos.DrawLine(transform.position, transform.position + transform.forward * 1);
	}
}
