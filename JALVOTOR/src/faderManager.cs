using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full-screen fade. A fade takes 1/fadeSpeed seconds of unscaled time.
/// </summary>
public class faderManager : MonoBehaviour {

	public static faderManager fader;

	public Image fadeImage;
	public float fadeSpeed = 3;

	float alpha;
	float targetAlpha;

	public bool IsDoingFade {
		get { return alpha != targetAlpha; }
	}

	void Awake() {
		fader = this;
	}

	void Update() {
		// Steps toward the target by at most fadeSpeed per second.
		float step = fadeSpeed * Time.unscaledDeltaTime;
		alpha = Mathf.Clamp(targetAlpha, alpha - step, alpha + step);
		applyAlpha();
	}

	/// <summary>
	/// Fades the screen to black.
	/// </summary>
	public void doFadeOut() {
		targetAlpha = 1;
	}

	/// <summary>
	/// Fades from black back to the scene.
	/// </summary>
	public void doFadeIn() {
		targetAlpha = 0;
	}

	public void setToFaded() {
		alpha = 1;
		targetAlpha = 1;
		applyAlpha();
	}

	void applyAlpha() {
		Color c = fadeImage.color;
		fadeImage.color = new Color(c.r, c.g, c.b, alpha);
		fadeImage.enabled = alpha > 0;
	}
}
