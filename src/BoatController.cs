using UnityEngine;

public class BoatController : MonoBehaviour {

	// WaveControl hands the boat's height and up vector to it each frame.
	public static BoatController Instance;
	public float MyHeight;
	public Vector3 UpVector;

	void Awake()
	{
		Instance = this;
	}

	// Stands the boat on the sea: x and z stay.
	void Update () {
		transform.position = new Vector3 (transform.position.x, MyHeight, transform.position.z);
		transform.up = UpVector;
	}
}
