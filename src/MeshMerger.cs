/*
 * Merges several meshes into one mesh drawn by a SkinnedMeshRenderer added to this object. The
 * meshes come from the assigned filters, or from every child filter when none are assigned. A
 * first pass adds up the array sizes, and a second pass copies the data in at running offsets.
 * Each source filter becomes a bone: its vertices are weighted fully to its own transform, so that
 * part keeps following that object. The original MeshRenderers are turned off.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour {
	public MeshFilter[] meshFilters;
	public Material material;
	
	void Start() {
		// An unassigned public array is serialized as empty, not null. GetComponentsInChildren
		// also includes this object's own MeshFilter.
		if(meshFilters.Length == 0) {
			Component[] filters = GetComponentsInChildren (typeof(MeshFilter));
			meshFilters = new MeshFilter[filters.Length];
			int i = 0;
			foreach (Component filter in filters) {
				meshFilters[i++] = filter as MeshFilter;
			}
		}
		
		//how many vertices?
		int vertexCount = 0;
		int normalCount = 0;
		int triCount = 0;
		int uvCount = 0;
		foreach (MeshFilter filter in meshFilters) {
			vertexCount += filter.mesh.vertices.Length;
			normalCount += filter.mesh.normals.Length;
			triCount += filter.mesh.triangles.Length;
			uvCount += filter.mesh.uv.Length;
			
			// Only the first filter's material is used, and only when none is set, so the whole
			// merged mesh is drawn with one material.
			if(material == null) {
				material = filter.gameObject.GetComponent<Renderer>().material;
			}
		}
		
		//declare them
		Vector3[] verts = new Vector3[vertexCount];
		Vector3[] normals = new Vector3[normalCount];
		Transform[] bones = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] boneWeights = new BoneWeight[vertexCount];
		int[] tris = new int[triCount];
		Vector2[] uvs = new Vector2[uvCount];
		
		//extract them
		int vertexOffset = 0;
		int normalOffset = 0;
		int triOffset = 0;
		int uvOffset = 0;
		int boneIndex = 0;
		foreach (MeshFilter meshFilter in meshFilters) {
			// Indices are shifted by the vertices already copied. For example, if the first mesh
			// has 24 vertices, the second mesh's index 0 becomes 24.
			foreach (int t in meshFilter.mesh.triangles) tris[triOffset++] = t + vertexOffset;
			
			bones[boneIndex] = meshFilter.transform;
			// An identity bind pose means the bone's transform alone places that part's
			// local-space vertices.
			bindPoses[boneIndex] = Matrix4x4.identity;
			
			foreach (Vector3 v in meshFilter.mesh.vertices) {
				boneWeights[vertexOffset].weight0 = 1;
				boneWeights[vertexOffset].boneIndex0 = boneIndex;
				verts[vertexOffset++] = v;
			}
			foreach (Vector3 n in meshFilter.mesh.normals) normals[normalOffset++] = n;
			foreach (Vector2 u in meshFilter.mesh.uv) uvs[uvOffset++] = u;
			boneIndex++;
			
			// Disabled so the source meshes are not drawn again on top of the merged one.
			MeshRenderer mr = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(mr) mr.enabled = false;
		}
		
		//assign to new mesh and renderer
		Mesh mesh = new Mesh();
		mesh.name = gameObject.name;
		mesh.vertices = verts;
		mesh.normals = normals;
		mesh.boneWeights = boneWeights;
		mesh.uv = uvs;
		// Triangles are set after vertices because Unity checks each index against the current
		// vertex count.
		mesh.triangles = tris;
		mesh.bindposes = bindPoses;
		SkinnedMeshRenderer renderer = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		renderer.sharedMesh = mesh;
		renderer.bones = bones;
		renderer.material = material;
	}
}
