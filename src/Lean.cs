using UnityEngine;

// Tilts the 3D model with the sideways speed of the body it follows.
public class Lean : MonoBehaviour
{
	public Rigidbody2D MonitoredBody;
	public bool PlaneOffset;		// The plane model is modelled lying down and is turned up to face the camera.
	public float DegreesPerSpeed = 6;

	void Update()
	{
		if (MonitoredBody == null) return;
		transform.eulerAngles = new Vector3(PlaneOffset ? -90 : 0, -MonitoredBody.velocity.x * DegreesPerSpeed, 0);
	}
}
