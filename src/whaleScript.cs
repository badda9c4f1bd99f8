using UnityEngine;

public class whaleScript : MonoBehaviour
{
	public float direction = -1f;
	private float wspeed = 2.0f;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		Vector3 pos = new Vector3(0f, 0f, direction);
		// Drifts along world z at 2 units per second, in the sign of direction.
		transform.position += pos * wspeed * Time.deltaTime;
	}
}
