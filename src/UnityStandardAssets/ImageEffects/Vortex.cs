/*
 * A full-screen swirl effect. Each rendered frame is passed with angle, center and radius to
 * ImageEffects.RenderDistortion, which writes the twisted image into destination.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[AddComponentMenu("Image Effects/Displacement/Vortex")]
	[ExecuteInEditMode]
	public class Vortex : ImageEffectBase
	{
        public Vector2 radius = new Vector2(0.4f, 0.4f);
        public float angle = 50f;
        public Vector2 center = new Vector2(0.5f, 0.5f);

        // Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
		}
	}
}
