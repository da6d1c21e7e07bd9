/*
 * Base for camera image effects. It switches itself off when image effects or its shader are
 * unsupported, creates its material lazily from the shader and destroys that material when
 * disabled.
 */
using UnityEngine;

namespace JALVOTOR.ImageEffects
{
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("")]
	public abstract class PostProcessBase : MonoBehaviour
	{
		protected Shader shader;
		private Material m_Material;

		protected Material material
		{
			get
			{
				if (m_Material == null)
				{
					// The shader must be set before the first access.
					m_Material = new Material(shader);
					m_Material.hideFlags = HideFlags.HideAndDontSave;
				}

				return m_Material;
			}
		}

		protected void OnEnable()
		{
			if (!SystemInfo.supportsImageEffects)
			{
				enabled = false;
				return;
			}

			if (!shader || !shader.isSupported)
			{
				enabled = false;
				return;
			}
		}

		protected void OnDisable()
		{
			if (m_Material)
			{
				DestroyImmediate(m_Material);
			}
		}
	}
}
