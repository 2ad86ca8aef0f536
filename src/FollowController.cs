/*
 * Moves a chase camera that trails the target at a fixed horizontal distance, easing toward the
 * target's yaw and toward its height plus an offset, then looks at it. It runs in LateUpdate, so
 * it reads the target after that frame's movement.
 */
using UnityEngine;

public class FollowController : MonoBehaviour
{

	[SerializeField]
	private Transform target;
	private RaycastHit hitPoint;
	public float viewPointHeight;
	private float myDistance;
	[SerializeField]

	private float distance = 4f;
	public float height = 1.5f;
	public float rotationDamping = 0.7f;
	public float heightDamping = 2.5f;	
	
	public float rayLength=10;

	void Start ()
	{
		if(!target)
			return;
		
	}
	
	void LateUpdate () {
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle =  transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping* Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = target.position;
		// The yaw-only rotation places the camera distance units behind the target; the height is
		// then replaced by the smoothed value.
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

		transform.LookAt (target);			
	}
}
