using UnityEngine;
/// <summary>
/// Assign this component a RectTransform, and it will serve as
/// a parent for markers that come from gameobjects
/// </summary>
[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
	#region Private members

	#region Private data

	private RectTransform _rectTransform;

	#endregion

	#endregion

	#region Public interface

	#region Properties

	public RectTransform MarkerGroupRect
	{
		get
		{
			// Cached on first access; RequireComponent keeps a RectTransform on this object, and a
			// destroyed one is fetched again.
			if (!_rectTransform)
			{
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
	}

	#endregion

	#endregion
}
