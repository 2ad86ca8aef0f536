/*
 * Every TimeDelayToReactivate seconds, starting at once, switches this object and its active
 * children off and on, restarting their enable logic.
 */
using UnityEngine;

public class DemoReactivator : MonoBehaviour
{
	public float TimeDelayToReactivate = 3.0f;

	void Start()
	{
		InvokeRepeating("Reactivate", 0.0f, TimeDelayToReactivate);
	}

	void Reactivate()
	{
		Transform[] transforms = GetComponentsInChildren<Transform>();
		foreach (Transform childTransform in transforms)
		{
			childTransform.gameObject.SetActive(false);
			childTransform.gameObject.SetActive(true);
		}
	}
}
