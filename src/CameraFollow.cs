using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform Target;
    public float Distance;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
        this.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y, Target.transform.position.z - Distance);
        this.transform.LookAt(Target);

	}
}
