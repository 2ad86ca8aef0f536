// Stand-in for the part of UnityEngine and UnityEngine.UI that the scripts call: animation,
// materials, renderers, meshes and UI images. Nothing is drawn. It is not the engine; see README.md.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[SerializeField] Hashtable parameters = new Hashtable();
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters[name] is true;
	}

	public struct AnimatorStateInfo { }

	public class RuntimeAnimatorController : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public void SetFloat(string name, float value) => properties[name] = value;
		public float GetFloat(string name) => properties.TryGetValue(name, out object value) ? (float)value : 0f;
		public void SetVector(string name, Vector4 value) => properties[name] = value;
		public Vector4 GetVector(string name) => properties.TryGetValue(name, out object value) ? (Vector4)value : new Vector4();
	}

	public class Renderer : Component
	{
		/// <summary>
		/// The materials getter copies only the array and hands back the same Material objects,
		/// unlike Unity, whose getter gives this renderer its own instances of them.
		/// </summary>
		[SerializeField] Material[] m_Materials = new Material[1];

		// The getter hands out a copy of the array.
		public Material[] materials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
		public Material sharedMaterial { get => m_Materials[0]; set => m_Materials[0] = value; }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] m_Normals = new Vector3[0];
		List<int[]> m_Triangles = new List<int[]>();

		public Vector3[] normals { get => (Vector3[])m_Normals.Clone(); set => m_Normals = (Vector3[])value.Clone(); }
		public int subMeshCount => m_Triangles.Count;
		public int[] GetTriangles(int submesh) => (int[])m_Triangles[submesh].Clone();

		public void SetTriangles(int[] triangles, int submesh)
		{
			while (m_Triangles.Count <= submesh)
				m_Triangles.Add(new int[0]);
			m_Triangles[submesh] = (int[])triangles.Clone();
		}

		internal Mesh Copy()
		{
			Mesh copy = (Mesh)MemberwiseClone();
			copy.m_Triangles = new List<int[]>(m_Triangles);
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool ownsMesh;

		// The first read makes this filter's own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (!ownsMesh)
				{
					sharedMesh = sharedMesh.Copy();
					ownsMesh = true;
				}
				return sharedMesh;
			}
		}
	}

	public class RenderTexture : Object
	{
		public readonly int width, height;

		public RenderTexture(int width, int height) { this.width = width; this.height = height; }
	}

	public static class Graphics
	{
		/// <summary>The renderer: draws nothing.</summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Image : MonoBehaviour
	{
		[SerializeField] float m_FillAmount = 1f;

		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}
}
