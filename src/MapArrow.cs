using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Manages the arrow image of the map.
/// Its rotation is set from outside through rotate.
/// </summary>
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
	#region Private data
	private RectTransform _arrowRect;
	#endregion

	#region Public interface

	#region Properties

    public RectTransform ArrowRect
    {
        get
        {
            // Cached on first use; a destroyed RectTransform also reads as missing and is fetched
            // again.
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    // Logs, but still returns null when no RectTransform exists.
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }
    }
    #endregion

    #region Setters
    /// <summary>
    /// Sets the arrow sprite's rotation.
    /// </summary>
    /// <param name="quat"></param>
    public void rotate(Quaternion quat)
    {
        // Sets world rotation, so the parent's rotation is not added on top of quat.
        ArrowRect.rotation = quat;
    }
    #endregion

    #endregion
}
