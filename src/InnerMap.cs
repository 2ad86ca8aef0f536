using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Hook this script to the map image.
/// It's counterpart is a dynamically instantiated yellow arrow.
/// </summary>
[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
	#region Private members

	#region Private data

	private RectTransform _innerMapRect;

	#endregion

	#endregion

	#region Public interface

	#region Properties

	public RectTransform InnerMapRect
	{
		get
		{
			// Unity's bool check on an Object also treats a destroyed component as missing, so the
			// cache is fetched again.
			if (!_innerMapRect)
			{
				_innerMapRect = GetComponent<RectTransform>();
			}
			return _innerMapRect;
		}
	}

	#endregion

	#region Getters

	/// <summary>
	/// Smallest rect dimension / 2
	/// </summary>
	public float getMapRadius()
	{
		Vector3[] corners = new Vector3[4];

		InnerMapRect.GetLocalCorners(corners);

		float distance;
		// Local corners are relative to the pivot, so corner 0 gives half the width and half the
		// height only for a centred pivot; a 200x100 rect gives 50.
		if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
		{
			distance = Mathf.Abs(corners[0].x);
		}
		else
		{
			distance = Mathf.Abs(corners[0].y);
		}
		return distance;
	}
	#endregion
	#endregion
}
