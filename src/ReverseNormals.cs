/*
 * Turns this object's mesh inside out at start. It negates every normal and reverses each
 * triangle's winding, then gives the mesh to any MeshCollider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class ReverseNormals : MonoBehaviour
{
 
	// Use this for initialization
	void Start () {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter != null)
        {
            // Reading filter.mesh gives this renderer its own mesh instance, so the shared asset
            // is not edited.
            Mesh mesh = filter.mesh;
 
            Vector3[] normals = mesh.normals;
            for (int i=0;i<normals.Length;i++)
                normals[i] = -normals[i];
            mesh.normals = normals;
 
            for (int m=0;m<mesh.subMeshCount;m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                // Example: triangle (0,1,2) becomes (1,0,2), so its other face renders.
                for (int i=0;i<triangles.Length;i+=3)
                {
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles, m);
            }
        }
 
		// Alter the normals on the MeshCollider
		MeshCollider meshCollider = GetComponent<MeshCollider> ();
		if (meshCollider != null)
			meshCollider.sharedMesh = filter.mesh;
        
	}

}
