/*
 * Eases the camera toward its target on each physics step and keeps z at -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	Camera _camera;
	public bool limitBounds;
	public float left = -5;
	public float right = 5;
	public float bottom = -5;
	public float top = 5;
	private Vector3 lerpedPosition;

	void Awake()
	{
		_camera = GetComponent<Camera>();
	}

	void FixedUpdate() {
		if (target != null)
		{
			// Inside FixedUpdate, deltaTime is the fixed step, so at 0.02 s t is 0.2 and the
			// camera closes 20% of the remaining gap.
			lerpedPosition = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 10);
			lerpedPosition.z = -10;
			transform.position = lerpedPosition;
		}
	}
  
	void LateUpdate()
	{
	}
}
