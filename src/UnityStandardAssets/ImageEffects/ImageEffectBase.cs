using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Base of the image effects: holds the effect's shader and the material made from it.
	/// </summary>
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;

		Material m_Material;

		/// <summary>
		/// Made from the shader on first use.
		/// </summary>
		protected Material material {
			get {
				if (m_Material == null) {
					m_Material = new Material(shader);
				}
				return m_Material;
			}
		}
	}
}
