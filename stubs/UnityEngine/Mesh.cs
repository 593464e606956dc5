// Stand-in for Unity's Mesh (UnityEngine): keeps the vertices and the UV channels set on it, and its
// bounds from the vertices; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private const int UvChannels = 8;

		[SerializeField] private Vector3[] m_Vertices = new Vector3[0];
		[SerializeField] private Vector2[][] m_Uvs = new Vector2[UvChannels][];

		// The mesh filter whose `mesh` getter made this copy.
		[System.NonSerialized] internal MeshFilter m_InstanceOwner;

		public Mesh()
		{
		}

		/// <summary>A copy of the source's data (MeshFilter.mesh hands out one copy per filter).</summary>
		internal Mesh CopyForInstance()
		{
			Mesh copy = new Mesh();
			copy.name = this.name + " Instance";
			copy.m_Vertices = (Vector3[])this.m_Vertices.Clone();
			for (int i = 0; i < UvChannels; i++)
			{
				copy.m_Uvs[i] = this.m_Uvs[i] != null ? (Vector2[])this.m_Uvs[i].Clone() : null;
			}
			return copy;
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])this.m_Vertices.Clone(); }
			set { this.m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
		}

		/// <summary>The box around the vertices, in the mesh's own space.</summary>
		public Bounds bounds
		{
			get
			{
				if (this.m_Vertices.Length == 0)
				{
					return new Bounds(Vector3.zero, Vector3.zero);
				}
				Vector3 min = this.m_Vertices[0];
				Vector3 max = this.m_Vertices[0];
				for (int i = 1; i < this.m_Vertices.Length; i++)
				{
					min = Vector3.Min(min, this.m_Vertices[i]);
					max = Vector3.Max(max, this.m_Vertices[i]);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		public void SetUVs(int channel, List<Vector2> uvs)
		{
			this.SetChannel(channel, uvs != null ? uvs.ToArray() : null);
		}

		public void SetUVs(int channel, Vector2[] uvs)
		{
			this.SetChannel(channel, uvs);
		}

		private void SetChannel(int channel, Vector2[] uvs)
		{
			if (channel < 0 || channel >= UvChannels)
			{
				throw new System.ArgumentOutOfRangeException("channel", "The UV channel must be 0 to 7.");
			}
			// A new array each time, so a copied mesh filter never shares the data it changes.
			Vector2[][] channels = (Vector2[][])this.m_Uvs.Clone();
			channels[channel] = uvs != null ? (Vector2[])uvs.Clone() : null;
			this.m_Uvs = channels;
		}

		private Vector2[] GetChannel(int channel)
		{
			if (channel < 0 || channel >= UvChannels)
			{
				throw new System.ArgumentOutOfRangeException("channel", "The UV channel must be 0 to 7.");
			}
			Vector2[] uvs = this.m_Uvs[channel];
			return uvs != null ? (Vector2[])uvs.Clone() : new Vector2[0];
		}
	}
}
