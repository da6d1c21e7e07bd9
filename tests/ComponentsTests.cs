using System.Reflection;
using JALVOTOR.ImageEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ComponentsTests : EngineTest
{
	[Fact]
	public void MotionAndAnimationComponentsDoWhatTheySay()
	{
		moveOnStart mover = Make<moveOnStart>();
		mover.position = new Vector3(1, 2, 3);
		// Deactivating and reactivating runs the enable path; the local position must be set by
		// the time it returns.
		mover.gameObject.SetActive(false);
		mover.gameObject.SetActive(true);
		Assert.Equal(new Vector3(1, 2, 3), mover.transform.localPosition);

		pingPong ping = Make<pingPong>();
		ping.pingTo = new Vector3(0, 6, 0);
		roboticArm arm = Make<roboticArm>();
		arm.animator = arm.gameObject.AddComponent<Animator>();
		arm.parameters = new[] { "swing" };
		arm.attackSpeed = 0.54f;
		Animator idle = new GameObject("npc", typeof(Animator)).GetComponent<Animator>();
		idle.gameObject.AddComponent<setAnimation>().animationName = "wave";
		idle.gameObject.AddComponent<disableAnimator>().delay = 1;
		disableRigidBody body = new GameObject("body", typeof(Rigidbody)).AddComponent<disableRigidBody>();
		body.time = 0.52f;
		cubeTest cube = Make<cubeTest>();
		idle.gameObject.SetActive(false);
		idle.gameObject.SetActive(true);
		Assert.Equal("wave", idle.LastPlayedStateForHost);

		// The log count is taken first so only the next frames count: 120 entries are expected
		// over 30 + 3 + 87 = 120 frames.
		int logged = EngineHost.Log.Count;
		EngineHost.RunFrames(30);
		Assert.Equal(3, ping.transform.position.y, 0);
		Assert.False(arm.animator.GetBool("swing") || body.GetComponent<Rigidbody>().isKinematic);
		EngineHost.RunFrames(3);
		Assert.True(arm.animator.GetBool("swing") && body.GetComponent<Rigidbody>().isKinematic && idle.enabled);
		EngineHost.RunFrames(87);
		Assert.Equal(0, ping.transform.position.y, 0);
		Assert.False(idle.enabled || arm.animator.GetBool("swing"));
		Assert.Equal(120, EngineHost.Log.Count - logged);
		Assert.Equal(178.5f, cube.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void RenderQueueAndImageEffectsBlitThroughTheirShaders()
	{
		GameObject glass = new GameObject("glass");
		glass.SetActive(false);
		glass.AddComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("a")), new Material(Shader.Find("b")) };
		glass.AddComponent<SetRenderQueue>();
		glass.SetActive(true);
		Assert.Equal(new[] { 3000, 2000 }, System.Array.ConvertAll(glass.GetComponent<Renderer>().materials, m => m.renderQueue));

		GameObject cam = new GameObject("Main Camera");
		Texture2D image = new Texture2D(2, 2);
		image.SetPixel(1, 0, Color.red);
		RenderTexture src = new RenderTexture(2, 2, 0);
		Graphics.Blit(image, src, null);
		foreach (PostProcessBase effect in new PostProcessBase[] { cam.AddComponent<PP_Contours>(), cam.AddComponent<PP_Emboss>() })
		{
			Assert.True(effect.enabled && cam.GetComponent<Camera>());
			RenderTexture.active = new RenderTexture(2, 2, 0);
			// OnRenderImage is not public, so it is invoked by reflection with src and a fresh
			// active target.
			effect.GetType().GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(effect, new object[] { src, RenderTexture.active });
			Material mat = (Material)typeof(PostProcessBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
			// The shader path ends with the type name minus its first three characters: PP_Emboss
			// gives Emboss.
			Assert.Equal("Hidden/JALVOTOR/ImageFX/" + effect.GetType().Name.Substring(3), mat.name);
			// ReadPixels copies the active target back into image; since Blit copies pixels
			// through unchanged, the red pixel at (1, 0) must survive.
			image.ReadPixels(new Rect(0, 0, 2, 2), 0, 0, false);
			Assert.Equal(Color.red, image.GetPixel(1, 0));
		}
	}

	[Fact]
	public void PersistentDataParentKeepsItsDataAcrossScenes()
	{
		persistentDataParent data = Make<persistentDataParent>();
		sceneObjectsManager objects = new GameObject("sceneObjects").AddComponent<sceneObjectsManager>();
		objects.transform.parent = data.transform;
		typeof(persistentDataParent).GetField("m_SceneObjMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, objects);
		GameObject loose = new GameObject("loose");
		// Loading another scene must destroy the loose object but keep the manager parented under
		// the persistent object and reachable through Instance.
		SceneManager.LoadScene("scBlankScene");
		EngineHost.RunFrames(2);
		Assert.True(!loose && objects);
		Assert.Same(objects, persistentDataParent.Instance.sceneObjMgr);
	}
}
