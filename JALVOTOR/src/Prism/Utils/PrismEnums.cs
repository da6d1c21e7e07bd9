/*
 * Enums listing option choices for Prism settings. Most count up from 0, while a few carry their
 * own numbers.
 */
namespace Prism.Utils
{
	/// <summary>
	/// Values start at 3, so 0 names no member of this enum.
	/// </summary>
	public enum AOBlurType
	{
		Fast = 3,
		Wide = 4,
	}

	public enum AberrationType
	{
		Vignette = 0,
		Vertical = 1,
	}

	/// <summary>
	/// Each value is the denominator its name gives: Half is 2, Quarter 4 and Eighth 8, and None is
	/// 1, not 0.
	/// </summary>
	public enum BloomDownsampleAmount
	{
		None = 1,
		Half = 2,
		Quarter = 4,
		Eighth = 8,
	}

	public enum BloomThreshholdType
	{
		Gradual = 0,
		Highlights = 1,
		Quadratic = 2,
	}

	public enum BloomType
	{
		Simple = 0,
		HDR = 1,
	}

	public enum DebugDofPass
	{
		None = 0,
		BackCoC = 1,
		FrontCoC = 2,
		Back = 3,
		Front = 4,
		Depth = 5,
	}

	public enum DoFSamples
	{
		Low = 0,
		Medium = 1,
	}

	public enum NoiseType
	{
		RandomNoise = 0,
		RandomTimeNoise = 1,
		GradientNoise = 2,
	}

	public enum PrismPresetType
	{
		Full = 0,
		Bloom = 1,
		Fog = 2,
		DepthOfField = 3,
		ChromaticAberration = 4,
		Vignette = 5,
		Noise = 6,
		Tonemap = 7,
		Exposure = 8,
		ColorCorrection = 9,
		Nightvision = 10,
		Gamma = 11,
		AmbientObscurance = 12,
		Godrays = 13,
		Sharpen = 14,
		Colorify = 15,
		Brightness = 16,
	}

	public enum RaysDownsampleAmount
	{
		None = 1,
		Half = 2,
		Quarter = 4,
	}

	/// <summary>
	/// The values are 3, 6 and 10, so (int)High is 10, not 2.
	/// </summary>
	public enum SampleCount
	{
		Low = 3,
		Medium = 6,
		High = 10,
	}

	public enum TonemapType
	{
		Filmic = 0,
		RomB = 1,
		ACES = 2,
	}
}
