/*
 * Emboss image effect: Awake looks up its hidden shader by name, and each frame is blitted through
 * the inherited material.
 */
namespace JALVOTOR.ImageEffects
{
	using UnityEngine;

	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/JALVOTOR/Emboss")]
	public sealed class PP_Emboss : PostProcessBase
	{
		private void Awake ()
		{
			shader = Shader.Find ("Hidden/JALVOTOR/ImageFX/Emboss");
		}
		
		private void OnRenderImage (RenderTexture src, RenderTexture dest)
		{
			Graphics.Blit (src, dest, material);
		}
	}
}
