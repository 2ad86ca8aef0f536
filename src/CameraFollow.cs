using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform Target;
    public float Distance;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
        Transform other = this.transform;
        // Shifts by the target's local position each frame, not its world position.
        other.position -= new Vector3(Target.transform.localPosition.x, Target.transform.localPosition.y, Target.transform.localPosition.z - Distance);
        this.transform.LookAt(Target);

	}
}
