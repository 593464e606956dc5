// Stand-in for Unity's Mesh (UnityEngine): nothing sets vertices on a mesh, so it holds none and its bounds are empty;
// the UV channels set on it are checked, not kept, as nothing reads them; nothing is drawn.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private const int UvChannels = 8;

		// The mesh filter whose `mesh` getter made this copy.
		[System.NonSerialized] internal MeshFilter m_InstanceOwner;

		public Mesh()
		{
		}

		/// <summary>A copy of the source (MeshFilter.mesh hands out one copy per filter).</summary>
		internal Mesh CopyForInstance()
		{
			Mesh copy = new Mesh();
			copy.name = this.name + " Instance";
			return copy;
		}

		/// <summary>The box around the vertices, in the mesh's own space: with none, an empty box at the origin.</summary>
		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, Vector3.zero); }
		}

		public void SetUVs(int channel, Vector2[] uvs)
		{
			if (channel < 0 || channel >= UvChannels)
			{
				throw new System.ArgumentOutOfRangeException("channel", "The UV channel must be 0 to 7.");
			}
		}
	}
}
