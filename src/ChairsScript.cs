using UnityEngine;

public class ChairsScript : MonoBehaviour {

    /// <summary>
    /// Free chairs; a civilian sets its entry to null while taking that chair.
    /// </summary>
    public GameObject[] Cubes;
 	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
