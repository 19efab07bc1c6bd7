using UnityEngine;

public class Drifter : MonoBehaviour
{
	public float Speed;		// Units per beat.

	public float ParentingAngleOffset { get; set; }

	private Vector3 _direction;

	// The ship drifts along its heading (down the screen at 0 degrees) turned by the angle offset.
	public void InitializeParentData()
	{
		float angle = (transform.eulerAngles.z + ParentingAngleOffset) * Mathf.Deg2Rad;
		_direction = new Vector3(Mathf.Sin(angle), -Mathf.Cos(angle));
	}

	void Update()
	{
		transform.position += _direction * (Speed * TimeHelper.Instance.MusicDeltaTime);
	}
}
