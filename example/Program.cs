// Does the engine's part: builds a small scene, calls the scripts' Awake, Start and Update as the
// engine would, and prints what the boat and the whale do.
using System;
using UnityEngine;

public static class Program {

	// An 11 × 11 grid sea that the maps span, the ship boxes around the boat, and a whale.
	public static GameObject[] Scene(Texture2D bw, Texture2D ow) {
		// Vertex i lies at x = i % 11 and z = i / 11, so the vertices fill x and z from 0 to 10 at
		// y 0; vertex 12 sits at (1, 0, 1).
		Vector3[] vertices = new Vector3[121];
		for (int i = 0; i < vertices.Length; i++)
			vertices [i] = new Vector3 (i % 11, 0f, i / 11);
		GameObject sea = new GameObject ();
		sea.AddComponent<MeshFilter> ().sharedMesh = new Mesh { vertices = vertices };
		WaveControl wave = sea.AddComponent<WaveControl> ();
		wave.BWTexture = bw;
		wave.OWTexture = ow;
		wave.BWScale = wave.OWScale = 0.1f;
		// The 3-wide centre box at (5, 5) spans x and z from 3.5 to 6.5 around the boat, and the
		// four 1-wide boxes sit 2 units off it.
		wave.ShipCenter = Box (5f, 5f, 3f);
		wave.ShipFront = Box (5f, 7f, 1f);
		wave.ShipRear = Box (5f, 3f, 1f);
		wave.ShipLeft = Box (3f, 5f, 1f);
		wave.ShipRight = Box (7f, 5f, 1f);

		GameObject boat = new GameObject ();
		boat.AddComponent<BoatController> ();
		boat.transform.position = new Vector3 (5f, 0f, 5f);
		GameObject whale = new GameObject ();
		whale.AddComponent<whaleScript> ();

		// Send reaches every object before the next message goes out, so every Awake, including
		// the one setting BoatController.Instance, runs before any Start. This order also runs the
		// sea's Update before the boat's in each frame, and callers read scene[1] as the boat and
		// scene[2] as the whale.
		GameObject[] scene = { sea, boat, whale };
		Send (scene, "Awake");
		Send (scene, "Start");
		return scene;
	}

	public static void Send(GameObject[] scene, string methodName) {
		foreach (GameObject gameObject in scene)
			gameObject.SendMessage (methodName);
	}

	public static Texture2D Texture(int width, int height, Func<int, int, float> red) {
		Texture2D texture = new Texture2D (width, height);
		for (int x = 0; x < width; x++)
			for (int y = 0; y < height; y++)
				texture.SetPixel (x, y, new Color (red (x, y), 0f, 0f));
		return texture;
	}

	/// <summary>
	/// Each box is its own GameObject outside the scene array, so Send never reaches it.
	/// </summary>
	static BoxCollider Box(float x, float z, float size) {
		BoxCollider box = new GameObject ().AddComponent<BoxCollider> ();
		box.transform.position = new Vector3 (x, 0f, z);
		box.size = new Vector3 (size, 1f, size);
		return box;
	}

	static string Show(Vector3 v) => $"({v.x:F2}, {v.y:F2}, {v.z:F2})";

	static void Main() {
		// The first map is 8 × 8; for pixel (3, 5), 15 % 8 = 7 gives red 7 / 7f = 1.
		GameObject[] scene = Scene (Texture (8, 8, (x, y) => x * y % 8 / 7f), Texture (4, 4, (x, y) => (x + 2 * y) % 4 / 3f));
		Time.deltaTime = 0.5f;
		for (int frame = 1; frame <= 8; frame++) {
			Send (scene, "Update");
			Transform boat = scene [1].transform;
			Console.WriteLine ($"frame {frame}: boat {Show (boat.position)} up {Show (boat.up)}, whale {Show (scene [2].transform.position)}");
		}
	}
}
