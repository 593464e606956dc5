using System;
using UnityEngine;

/// <summary>
/// Scene table of the UI colours of the star goals and the key slots. It sits on the canvas root,
/// whose scale gives camScale1f; without one in the scene a plain one is made on first use.
/// </summary>
public class AssetTable : MonoBehaviour
{
	[Serializable]
	public class Goals
	{
		public Color starColor = new Color(1f, 0.82f, 0.18f, 1f);

		public Color starSmallerColor = new Color(1f, 0.9f, 0.55f, 1f);
	}

	[Serializable]
	public class KeysView
	{
		public Color filledColor = Color.white;

		public Color emptyKeyColor = new Color(1f, 1f, 1f, 0.4f);

		public Color lastKeyColor = new Color(1f, 0.82f, 0.18f, 1f);
	}

	private static AssetTable _instance;

	public static AssetTable instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<AssetTable>();
			}
			if (_instance == null)
			{
				_instance = new GameObject("AssetTable").AddComponent<AssetTable>();
			}
			return _instance;
		}
	}

	public Goals goals = new Goals();

	public KeysView keysView = new KeysView();

	/// <summary>
	/// World units per canvas pixel: the canvas root's scale.
	/// </summary>
	public float camScale1f
	{
		get
		{
			return this.transform.lossyScale.x;
		}
	}

	private void Awake()
	{
		_instance = this;
	}
}
