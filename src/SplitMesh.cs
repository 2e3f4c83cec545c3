/*
 * When FireMissile.hit turns true, breaks this object's mesh into one physics fragment per
 * triangle, hides the original, restores normal time and destroys itself. Finish removes the
 * Enemy-tagged object found at Start. Update clears hit at once, so one hit triggers one split.
 */
using UnityEngine;
using System.Collections;

public class SplitMesh : MonoBehaviour {



	GameObject basecamp;

	

	

	// Use this for initialization
	void Start () {

		basecamp = GameObject.FindGameObjectWithTag ("Enemy");


	}
	

	
	// Update is called once per frame
	void Update () {


		if (FireMissile.hit) {
			
			StartCoroutine (SplitMeshFunc ());
			Invoke("Finish",0.2f);
			FireMissile.hit = false;

		}
	}



	public IEnumerator SplitMeshFunc()
	{

		MeshFilter MF = GetComponent<MeshFilter>();
		MeshRenderer MR = GetComponent<MeshRenderer>();
		Mesh M = MF.mesh;
		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		Vector2[] uvs = M.uv;
		for (int submesh = 0; submesh < M.subMeshCount; submesh++)
		{
			int[] indices = M.GetTriangles(submesh);
			// Every 3 indices make one fragment: one triangle.
			for( int i=0;i<indices.Length ; i+=3)
			{
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (int n = 0; n <3; n++)
				{
					int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}

				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;

				// The second triangle repeats the first with reversed winding, so each fragment is
				// visible from both sides.
				mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

				GameObject GO = new GameObject("Triangle " + (i/3));
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
				GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
				GO.AddComponent<MeshFilter>().mesh = mesh;
				GO.AddComponent<BoxCollider>();

				// Each fragment gets a force of 100 from this object's position, with falloff over
				// a 30-unit radius.
				GO.AddComponent<Rigidbody>().AddExplosionForce(100f, transform.position, 30f);
				// Fragments live 5 to 10 seconds, staggered so they vanish unevenly.
				Destroy(GO, 5f + Random.Range(0f, 5f));
			}
		}
		MR.enabled = false;
		yield return new WaitForSeconds (0.1f);
		Time.timeScale=1;
		// Kept until after Finish at 0.2 s, as destroying this object cancels that Invoke.
		Destroy (gameObject, 0.2f);
	}

	void Finish()
	{
		Destroy (basecamp);
	}
}
