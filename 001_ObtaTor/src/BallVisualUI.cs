using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Draws a ball mesh inside UI, cloning its renderer and filter from the pool's marble prefab when
/// none are assigned.
/// </summary>
public class BallVisualUI : MonoBehaviour {
	[Header("Components")]
	public	MeshRenderer	mr;
	public	MeshFilter		mf;
	bool	rotating = false;
	float	rotationTime = 0f;
	float	rotationDirection = 0f;

	void	Awake()
	{
		if (mr == null || mf == null)
		{
			// Needs a MarblePool in the scene whenever either component is missing.
			MarblePool marbles = GameObject.FindObjectOfType<MarblePool>();

			if (mr == null) mr = CrazyPinball.HandleExport.CreateInstance(marbles.marblePrefab.GetComponent<BallProxy>().mr) as MeshRenderer;
			if (mf == null) mf = CrazyPinball.HandleExport.CreateInstance(marbles.marblePrefab.GetComponent<BallProxy>().mf) as MeshFilter;
		}

		this.mr.gameObject.SetActive(true);
		this.mf.gameObject.SetActive(true);
	}

	public void	ApplyVisualData(BallVisualData data)
	{
		if (mr == null || mf == null)
		{
			MarblePool marbles = GameObject.FindObjectOfType<MarblePool>();

			mr = CrazyPinball.HandleExport.CreateInstance(marbles.marblePrefab.GetComponent<BallProxy>().mr) as MeshRenderer;
			mf = CrazyPinball.HandleExport.CreateInstance(marbles.marblePrefab.GetComponent<BallProxy>().mf) as MeshFilter;

			// Only the renderer is reparented; the filter clone stays wherever CreateInstance puts
			// it.
			mr.transform.SetParent(this.transform);

			mr.gameObject.SetActive(true);
			mf.gameObject.SetActive(true);
		}

		// .material and .mesh create per-object copies, so edits do not affect the shared prefab
		// assets.
		mr.material.mainTexture	= data.skinTexture;
		mr.material.SetTexture("_BumpMap", data.normalTexture);
		mf.mesh.SetUVs(0, data.meshUV0);
		mf.mesh.SetUVs(1, data.meshUV1);
	}

	public void			ApplyBallVisualNonRandom(BallVisualData data, int id)
	{
		// id must be a valid index into data.skinTextures.
		this.mr.material.SetTexture("_MainTex", data.skinTextures[id]);
		this.mr.material.SetTexture("_BumpMap", data.normalTexture);
		this.mf.mesh.SetUVs(0, data.meshUV0);
		this.mf.mesh.SetUVs(1, data.meshUV1);
	}

	void	Update()
	{
		if(rotating == true)
		{
			// Rotates 25 degrees a second around Z in the chosen direction until the time runs
			// out.
			this.rotationTime -= Time.deltaTime;
			if(this.rotationTime < 0f)
			{
				this.rotating = false;
				return;
			}
			else
			{
				this.transform.Rotate(
					new Vector3(0f, 0f, -25f * this.rotationDirection * Time.deltaTime));
			}
		}
	}

	public void	SetRotationDirection(bool positive)
	{
		this.rotationDirection = positive ? 1f : -1f;
	}

	public void SetRotating(bool rotating, float time = 1f)
	{
		this.rotating = rotating;
		this.rotationTime = time;
	}
}
