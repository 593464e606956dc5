using UnityEngine;

public class CannonVisual : MonoBehaviour {
	public bool applyOnStart = false;
	public GameObject visual;
	private Cannon cannon;
	private Animator animator;

	/// <summary>
	/// Needs a Cannon in a parent; without one the Animator lookup fails.
	/// </summary>
	private void Awake() {
		this.cannon = GetComponentInParent<Cannon>();
		this.animator = cannon != null ? cannon.GetComponentInChildren<Animator>() : GetComponentInChildren<Animator>();
	}

	public void Start() {
		// The customize preview has no Cannon and no level; it applies its look itself.
		if (cannon == null) return;
		ApplyVisualData(LevelController.Instance.currentLevel.cannonVisual ?? StaticHelper.unlockController.GetSelected<CannonVisualData>());
		cannon.OnShoot += Cannon_OnShoot;
	}

	/// <summary>
	/// Plays the shoot animation without a shot, as the customize preview does.
	/// </summary>
	public void Fire() {
		Cannon_OnShoot();
	}

	private void OnDestroy() {
		if (cannon != null) {
			cannon.OnShoot -= Cannon_OnShoot;
		}
	}

	private void Cannon_OnShoot() {
		if (animator != null)
			animator.SetTrigger("Shoot");
	}

	public void ApplyVisualData(CannonVisualData data) {
		if (data != null) {
			if (data.visualPrefab != null) {
				// DestroyImmediate removes the old model at once, so the Animator search below
				// finds the new prefab's animator rather than the old one. A null prefab keeps the
				// current model.
				if (visual != null) 
					GameObject.DestroyImmediate(visual);
				visual = GameObject.Instantiate(data.visualPrefab, transform.position, transform.rotation, transform) as GameObject;
				this.animator = cannon != null ? cannon.GetComponentInChildren<Animator>() : GetComponentInChildren<Animator>();
			} else
				Debug.Log("[CannonVisual] data.visualPrefab==null");
		}
	}
}
