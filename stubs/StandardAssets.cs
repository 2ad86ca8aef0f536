// Stand-in for the part of Unity's Standard Assets that the scripts call: the virtual axes that the
// on-screen joystick writes, and the image effects' base. It is not the engine; see README.md.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>0 until the axis is set.</summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
		public static void SetAxis(string name, float value) => axes[name] = value;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		Material m_Material;

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material { name = GetType().Name };
				return m_Material;
			}
		}
	}

	public static class ImageEffects
	{
		/// <summary>Stores the distortion on the material and blits source through it.</summary>
		public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
		{
			material.SetFloat("_Angle", angle);
			material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
			Graphics.Blit(source, destination, material);
		}
	}
}
