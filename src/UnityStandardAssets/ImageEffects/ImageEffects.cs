using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Drawing shared by the image effects.
	/// </summary>
	public class ImageEffects
	{
		/// <summary>
		/// Hands the distortion's angle, center and radius to the material and draws source into
		/// destination through it.
		/// </summary>
		public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
		{
			material.SetFloat("_Angle", angle);
			material.SetVector("_Center", center);
			material.SetVector("_Radius", radius);
			Graphics.Blit(source, destination, material);
		}
	}
}
