/*
 * Xunit tests that build the example scene through Program.Scene with one-colour or ramp maps,
 * step it with Program.Send and check the sea's vertex heights, the boat's height and tilt, the
 * ship boxes' active flags and the whale's position. Each test sets Time.deltaTime itself before
 * it sends Update.
 */
using UnityEngine;
using Xunit;

// One class: the tests share Time.deltaTime and BoatController.Instance.
public class JobTests {

	/// <summary>
	/// On a 1 × 1 texture all four bilinear neighbours wrap to the one texel, so every u and v
	/// gives that red.
	/// </summary>
	static Texture2D Flat(float red) => Program.Texture (1, 1, (x, y) => red);

	// Red 0 at u 0.25, rising to 1 at u 0.75.
	static Texture2D Ramp() => Program.Texture (2, 1, (x, y) => x);

	[Fact]
	public void SeaHeightIsBothMapsRedTimesTheirHeightsAsTheyScroll() {
		GameObject[] scene = Program.Scene (Flat (0.6f), Ramp ());
		Mesh mesh = scene [0].GetComponent<MeshFilter> ().sharedMesh;
		// The assertions below expect the overlay map to add its red times this height.
		scene [0].GetComponent<WaveControl> ().OWCurrentHeight = 1f;
		Time.deltaTime = 2.5f;
		Program.Send (scene, "Update");
		// The overlay scrolled by 0.1 × 2.5 to u 0.25: red 0.
		Assert.Equal (0.6f * 0.5f, mesh.vertices [0].y, 4);
		// Another 2.5 s moves the overlay to u 0.5, where Ramp gives 0 × 0.5 + 1 × 0.5 = 0.5.
		Program.Send (scene, "Update");
		// On to u 0.5: red 0.5.
		Assert.Equal (0.6f * 0.5f + 0.5f, mesh.vertices [0].y, 4);
	}

	[Fact]
	public void BoatStandsOnTheSeaUnderItsBoxes() {
		GameObject[] scene = Program.Scene (Flat (0.6f), Flat (0.2f));
		WaveControl wave = scene [0].GetComponent<WaveControl> ();
		// Only Awake and Start have run here, which leaves the centre box active and the four side
		// boxes inactive.
		Assert.True (wave.ShipCenter.gameObject.activeSelf);
		Assert.False (wave.ShipFront.gameObject.activeSelf || wave.ShipRear.gameObject.activeSelf
			|| wave.ShipLeft.gameObject.activeSelf || wave.ShipRight.gameObject.activeSelf);
		// With no time passing nothing scrolls, so the expected height is 0.3 + 0.1 = 0.4.
		Time.deltaTime = 0f;
		Program.Send (scene, "Update");
		Transform boat = scene [1].transform;
		Assert.Equal (0.6f * 0.5f + 0.2f * 0.5f, boat.position.y, 4);
		Assert.Equal ((5f, 5f), (boat.position.x, boat.position.z));
		// The stub's Vector3 has no Equals override, so this compares each float exactly.
		Assert.Equal (new Vector3 (0f, 1f, 0f), boat.up);

		// A sea rising along x: the boat leans back along -x.
		scene = Program.Scene (Flat (0.6f), Ramp ());
		// Time.deltaTime is still 0 from above, so this sea does not scroll either.
		Program.Send (scene, "Update");
		Assert.True (scene [1].transform.up.x < 0f && scene [1].transform.up.y > 0f);
	}

	[Fact]
	public void WhaleDriftsAlongZInTheSignOfDirection() {
		GameObject[] scene = Program.Scene (Flat (0.6f), Flat (0.2f));
		Time.deltaTime = 0.5f;
		Program.Send (scene, "Update");
		// One Update at 0.5 s is expected to leave the whale at z −1, with x and y exactly 0.
		Assert.Equal (new Vector3 (0f, 0f, -1f), scene [2].transform.position);
	}
}
