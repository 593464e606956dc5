/*
 * Shows a ball's 3D mesh inside UI. When no renderer or filter is assigned, it clones them from
 * the game controller's ball prefab, then applies a ball's texture, normal map and two UV sets.
 * SpawnUI pops the ball in from zero scale. Update spins it around Z for the time given to
 * SetRotating, at 25 degrees per second times the sign set by SetRotationDirection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

public class BallVisualUI : MonoBehaviour {
	[Header("Components")]
	public	MeshRenderer	mr;
	public	MeshFilter		mf;
	bool	rotating = false;
	public	bool	moving = false;
	public	bool	shown = false;
	/// <summary>
	/// rotationDirection starts at 0, so SetRotating has no visible effect until
	/// SetRotationDirection has been called.
	/// </summary>
	float	rotationTime = 0f;
	float	rotationDirection = 0f;

	void	Awake()
	{
		if (mr == null || mf == null)
		{
			// Needs the GameController's ball prefab whenever either component is missing.
			BallVisual marbles = StaticHelper.gameController.ballPrefab.GetComponentInChildren<BallVisual>(true);

			if (mr == null) mr = Instantiate(marbles.mr);
			if (mf == null) mf = Instantiate(marbles.mf);
		}

		// This runs even when both components were assigned in the inspector, so serialized
		// components are switched on as well.
		this.mr.gameObject.SetActive(true);
		this.mf.gameObject.SetActive(true);
	}

	public void	ApplyVisualData(BallVisualData data)
	{
		if (mr == null || mf == null)
		{
			BallVisual marbles = StaticHelper.gameController.ballPrefab.GetComponentInChildren<BallVisual>(true);

			mr = Instantiate(marbles.mr);
			mf = Instantiate(marbles.mf);

			// Only the renderer is reparented; the filter clone stays where Instantiate puts it.
			mr.transform.SetParent(this.transform);

			mr.gameObject.SetActive(true);
			mf.gameObject.SetActive(true);
		}

		// The first texture is used every time; ApplyBallVisualNonRandom is the variant that picks
		// one by id.
		mr.material.mainTexture	= data.textures[0];
		mr.material.SetTexture("_BumpMap", data.normalTexture);
		mf.mesh.SetUVs(0, data.meshUV0);
		mf.mesh.SetUVs(1, data.meshUV1);
	}

	public void			ApplyBallVisualNonRandom(BallVisualData data, int id)
	{
		this.mr.material.SetTexture("_MainTex", data.textures[id]);
		this.mr.material.SetTexture("_BumpMap", data.normalTexture);
		this.mf.mesh.SetUVs(0, data.meshUV0);
		this.mf.mesh.SetUVs(1, data.meshUV1);
	}

	void	Update()
	{
		if(rotating == true)
		{
			// The timer counts down each frame, and once it drops below zero spinning stops
			// without a final rotation step.
			this.rotationTime -= Time.deltaTime;
			if(this.rotationTime < 0f)
			{
				this.rotating = false;
				return;
			}
			else
			{
				// Example: with direction 1 at 60 fps, each frame turns the ball by -25/60, about
				// -0.42 degrees.
				this.transform.Rotate(
					new Vector3(0f, 0f, -25f * this.rotationDirection * Time.deltaTime));
			}
		}
	}

	public void	SetRotationDirection(bool positive)
	{
		this.rotationDirection = positive ? 1f : -1f;
	}

	/// <summary>
	/// Shows the ball and pops it in from zero scale.
	/// </summary>
	public void SpawnUI()
	{
		this.gameObject.SetActive(true);
		this.transform.localScale = Vector3.zero;
		this.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Passing false stops the spin on the next frame, because Update checks only the flag; time
	/// defaults to one second.
	/// </summary>
	public void SetRotating(bool rotating, float time = 1f)
	{
		this.rotating = rotating;
		this.rotationTime = time;
	}
}
