/*
 * Animates a water mesh by setting each vertex height from two scrolling textures, then passes the
 * boat controller a water height and an up direction. Start records which vertex indices lie
 * inside five box colliders in world space, then turns off four of them. Update rebuilds the
 * heights each frame and reads the vertices at those stored indices. The average world height of
 * the center vertices becomes MyHeight. Triangle normals through the first front, right, rear and
 * left vertices are averaged into UpVector.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WaveControl : MonoBehaviour {

	[Header("Ship points")]
	public BoxCollider ShipCenter;
	public BoxCollider ShipFront;
	public BoxCollider ShipRear;
	public BoxCollider ShipLeft;
	public BoxCollider ShipRight;
	private Mesh Mesh;
	private Vector3[] Verts;
	private Vector3[] VertNormals;


	private List<int> ShipCenterVerts = new List<int>();
	private List<int> ShipFrontVerts = new List<int>();
	private List<int> ShipRearVerts = new List<int>();
	private List<int> ShipLeftVerts = new List<int>();
	private List<int> ShipRightVerts = new List<int>();

	[Header("Base Waves")]
	public Texture2D BWTexture;
	public float BWScale = 1f;
	private Vector2 BWScrollOffset = new Vector2(0.5f,0.5f);
	public float BWCurrentHeight = 0.5f;
	public Vector2 BWmapScrollSpeed = new Vector2(0.1f,0.1f);

	[Header("OverLay Waves")]
	public Texture2D OWTexture;
	public float OWScale = 1f;
	private Vector2 OWScrollOffset = new Vector2(0f,0f);
	public float OWCurrentHeight = 0.5f;
	public Vector2 OWmapScrollSpeed = new Vector2(0.1f,0.1f);

	[Space(10)]
	public float CurrentHeight = 0.5f;

	void Start()
	{
		// Writing vertices back to sharedMesh changes the mesh for every object that shares it.
		Mesh = GetComponent<MeshFilter>().sharedMesh;
		Verts = Mesh.vertices;
		VertNormals = Mesh.normals;

		// Containment is tested once, at the starting vertex heights. The lists never change
		// afterwards, and one vertex may appear in several lists.
		for (int i = 0; i < Verts.Length; i++) {
			if (ShipCenter.bounds.Contains (transform.TransformPoint (Verts [i])))
				ShipCenterVerts.Add (i);
			if (ShipFront.bounds.Contains (transform.TransformPoint (Verts [i])))
				ShipFrontVerts.Add (i);
			if (ShipRear.bounds.Contains (transform.TransformPoint (Verts [i])))
				ShipRearVerts.Add (i);
			if (ShipLeft.bounds.Contains (transform.TransformPoint (Verts [i])))
				ShipLeftVerts.Add (i);
			if (ShipRight.bounds.Contains (transform.TransformPoint (Verts [i])))
				ShipRightVerts.Add (i);
		}
		// ShipCenter stays active. Only the four edge colliders are switched off.
		ShipFront.gameObject.SetActive(false);
		ShipRear.gameObject.SetActive(false);
		ShipRight.gameObject.SetActive(false);
		ShipLeft.gameObject.SetActive(false);
	}




	void Update () {
		// The offsets keep growing. At a speed of 0.1 and 60 fps, each frame adds about 0.00167.
		BWScrollOffset += BWmapScrollSpeed * Time.deltaTime;
		OWScrollOffset += OWmapScrollSpeed * Time.deltaTime;


		for (var i=0; i < Verts.Length; i++)
		{
			// The height is red times BWCurrentHeight plus red times OWCurrentHeight, sampled at
			// local x and z. For example, reds of 0.4 and 0.6 with heights of 0.5 give y = 0.5.
			float y = BWTexture.GetPixelBilinear (Verts [i].x * BWScale + BWScrollOffset.x, Verts [i].z * BWScale + BWScrollOffset.y).r * BWCurrentHeight;
			y += OWTexture.GetPixelBilinear (Verts [i].x * OWScale + OWScrollOffset.x, Verts [i].z * OWScale + OWScrollOffset.y).r * OWCurrentHeight;
			Verts [i].y = y;
		}
		Mesh.vertices = Verts;

		float allHeight = 0f;
		foreach (int index in ShipCenterVerts) 
			allHeight += transform.TransformPoint( Verts [index] ).y;
		
		// If no vertex was found inside ShipCenter, this divides zero by zero and gives NaN.
		BoatController.Instance.MyHeight = allHeight / ShipCenterVerts.Count;

		// y = Up, x = Right, Z = Forward
		//FRONT
		Vector3 Front = CrossDirection (transform.TransformPoint (Verts [ShipFrontVerts [0]]),
			transform.TransformPoint (Verts [ShipRightVerts [0]]),
			transform.TransformPoint (Verts [ShipRearVerts [0]])
		);
		//RIGHT
		Vector3 Right = CrossDirection (transform.TransformPoint (Verts [ShipRightVerts [0]]),
			transform.TransformPoint (Verts [ShipRearVerts [0]]),
			transform.TransformPoint (Verts [ShipLeftVerts [0]])
		);
		//REAR
		Vector3 Rear = CrossDirection (transform.TransformPoint (Verts [ShipRearVerts [0]]),
			transform.TransformPoint (Verts [ShipLeftVerts [0]]),
			transform.TransformPoint (Verts [ShipFrontVerts [0]])
		);
		//LEFT
		Vector3 Left = CrossDirection (transform.TransformPoint (Verts [ShipLeftVerts [0]]),
			transform.TransformPoint (Verts [ShipFrontVerts [0]]),
			transform.TransformPoint (Verts [ShipRightVerts [0]])
		);
		// The average of the four unit normals is not renormalized, so it can be shorter than 1.
		Vector3 avgVector = (Front + Right + Rear + Left) / 4f;
			
		BoatController.Instance.UpVector = avgVector;
	}

	/// <summary>
	/// Returns the unit normal of the triangle p1, p2, p3. If the points are collinear, the cross
	/// product is zero, so the result is the zero vector.
	/// </summary>
	Vector3 CrossDirection(Vector3 p1, Vector3 p2, Vector3 p3) {
		Vector3 side1 = p2 - p1;
		Vector3 side2 = p3 - p1;
		return Vector3.Cross (side1, side2).normalized;
	}

}
