// Stand-in for Unity's Renderer, MeshRenderer, MeshFilter and LineRenderer (UnityEngine): they hold the materials,
// mesh and line points set on them; nothing is drawn. As in Unity, Renderer.material and MeshFilter.mesh hand out a
// copy of the shared asset on first access, owned by that renderer or filter.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return this.m_Materials.Length > 0 ? this.m_Materials[0] : null; }
			set
			{
				// Arrays are replaced, never changed in place, so a copied renderer keeps its own list.
				Material[] materials = this.m_Materials.Length > 0 ? (Material[])this.m_Materials.Clone() : new Material[1];
				materials[0] = value;
				this.m_Materials = materials;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])this.m_Materials.Clone(); }
			set { this.m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		/// <summary>This renderer's own copy of its first material, made from the shared one on first access.</summary>
		public Material material
		{
			get
			{
				if (this.m_Materials.Length == 0 || this.m_Materials[0] == null)
				{
					return null;
				}
				Material[] materials = this.materials;
				return materials[0];
			}
			set { this.sharedMaterial = value; }
		}

		/// <summary>This renderer's own copies of all its materials.</summary>
		public Material[] materials
		{
			get
			{
				Material[] materials = (Material[])this.m_Materials.Clone();
				bool copied = false;
				for (int i = 0; i < materials.Length; i++)
				{
					Material m = materials[i];
					if (m != null && !ReferenceEquals(m.m_InstanceOwner, this))
					{
						Material instance = new Material(m);
						instance.name = m.name + " (Instance)";
						instance.m_InstanceOwner = this;
						materials[i] = instance;
						copied = true;
					}
				}
				if (copied)
				{
					this.m_Materials = materials;
				}
				return (Material[])materials.Clone();
			}
			set { this.sharedMaterials = value; }
		}

		/// <summary>The world-space box around the mesh (a unit cube without one) placed by the transform.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = new Bounds(Vector3.zero, Vector3.one);
				MeshFilter filter = this.GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null)
				{
					local = filter.sharedMesh.bounds;
				}
				Transform t = this.transform;
				Vector3 center = t.TransformPoint(local.center);
				Vector3 ex = t.TransformVector(new Vector3(local.extents.x, 0f, 0f));
				Vector3 ey = t.TransformVector(new Vector3(0f, local.extents.y, 0f));
				Vector3 ez = t.TransformVector(new Vector3(0f, 0f, local.extents.z));
				Vector3 extents = new Vector3(
					Mathf.Abs(ex.x) + Mathf.Abs(ey.x) + Mathf.Abs(ez.x),
					Mathf.Abs(ex.y) + Mathf.Abs(ey.y) + Mathf.Abs(ez.y),
					Mathf.Abs(ex.z) + Mathf.Abs(ey.z) + Mathf.Abs(ez.z));
				return new Bounds(center, extents * 2f);
			}
		}

		/// <summary>Takes the block's values for this renderer; nothing draws, so they are not kept.</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
		}

	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return this.m_Mesh; }
			set { this.m_Mesh = value; }
		}

		/// <summary>This filter's own copy of its mesh, made from the shared one on first access.</summary>
		public Mesh mesh
		{
			get
			{
				if (this.m_Mesh == null)
				{
					this.m_Mesh = new Mesh();
					this.m_Mesh.m_InstanceOwner = this;
				}
				else if (!ReferenceEquals(this.m_Mesh.m_InstanceOwner, this))
				{
					this.m_Mesh = this.m_Mesh.CopyForInstance();
					this.m_Mesh.m_InstanceOwner = this;
				}
				return this.m_Mesh;
			}
			set { this.m_Mesh = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] private Vector3[] m_Positions = new Vector3[0];
		public bool loop;
		public float startWidth = 1f;
		public float endWidth = 1f;

		public int positionCount
		{
			get { return this.m_Positions.Length; }
			set
			{
				Vector3[] positions = new Vector3[Mathf.Max(0, value)];
				System.Array.Copy(this.m_Positions, positions, Mathf.Min(positions.Length, this.m_Positions.Length));
				this.m_Positions = positions;
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= this.m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			Vector3[] positions = (Vector3[])this.m_Positions.Clone();
			positions[index] = position;
			this.m_Positions = positions;
		}
	}
}
