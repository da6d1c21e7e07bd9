using UnityEngine;

public class EditorMovieCreator : MonoBehaviour
{
	//test your game in the editor, after the desired number of frame has been recorded a series of PNG will be saved a folder in your project folder , "editorScreenshots_$", for instance "editorScreenshots_3"
	//play at 25 Fps in VLC media player , then save the video to file with H.264 encoder if you need to edit it further in a video editing program.
	public int m_FirstRecordFrame = 0;
    public bool m_DoRecording;
    public bool m_RecordingPaused;
    public bool m_StartCaptureFileAtZero;
	public string m_OutputFolder = "EditorMovieCreatorOutput_";
	//folder where the pictures will be saved , at the root of your assets folder // also used the production folder name
	public int m_RecordFrameRate = 25;
	public int m_HRes = 1920;
	public int m_VRes = 1080; //you should use constant players resolutions
	public int m_SizeMultiplier = 1;
	public int m_LastRecordFrame = -1; //stops the recording at a given frame. use 9000 frames for a movie, can be played directly with VLC. use a -1 value to capture frames until the user /you task manager kills the editor
	
	private string m_RealFolder = string.Empty;
	private int m_FirstCaptureFrame = -1;

	private int m_CaptureFrame = 0;

	public bool m_CaptureFromTexture = false;
	public RenderTexture m_CameraTexture = null;
	
	void Start()
	{
		if (m_DoRecording)
		{
			// Game time advances by exactly 1/m_RecordFrameRate per frame however long rendering
			// takes, so saved frames play back at that rate.
			Time.captureFramerate = m_RecordFrameRate;
			// Create a folder to hold the pictures if it doesn't exist
			//check if the folder exist, if so add an integer , Else the folder is created with no change
			int count = 1;
			m_RealFolder = m_OutputFolder + count;
			// The first pass repeats the starting name, and each taken name then bumps the suffix:
			// with _1 and _2 present, _3 is created.
			while (System.IO.Directory.Exists(m_RealFolder))
			{
				m_RealFolder = m_OutputFolder + count;
				count++;
			}
			System.IO.Directory.CreateDirectory(m_RealFolder);
			//set the resolution
			Screen.SetResolution(m_HRes, m_VRes, false);
		}
	}
	
	void Update()
	{
		if (m_DoRecording && !m_RecordingPaused)
		{
			Time.captureFramerate = m_RecordFrameRate;
			if (Time.frameCount >= m_FirstRecordFrame)
			{
				// m_LastRecordFrame is inclusive, and -1 records with no end.
				if(m_LastRecordFrame == -1 || Time.frameCount <= m_LastRecordFrame)
				{
						if(m_FirstCaptureFrame < 0)
						{
							m_FirstCaptureFrame = Time.frameCount;
						}
						//the new image path with a name that sorts properly in the folder view. this way the pictures can be read back properly in VLC player
					string filename = string.Format("{0}/shot_{1:D04}.png", m_RealFolder, m_StartCaptureFileAtZero ? m_CaptureFrame : Time.frameCount);
					// The counter advances after the name is built, so with
					// m_StartCaptureFileAtZero the first file is shot_0000.png. Four-digit padding
					// sorts by name only up to 9999.
					m_CaptureFrame++;

					if (m_CaptureFromTexture && m_CameraTexture != null)
					{
						// ReadPixels copies from the active render target, so the texture must be
						// made active first, and the previous target restored afterwards.
						RenderTexture previousActive = RenderTexture.active;
						RenderTexture.active = m_CameraTexture;
						
						Texture2D screenShot = new Texture2D(m_CameraTexture.width, m_CameraTexture.height, TextureFormat.ARGB32, false);
						screenShot.ReadPixels(new Rect(0, 0, m_CameraTexture.width, m_CameraTexture.height), 0, 0, false);
						RenderTexture.active = previousActive;
						screenShot.Apply();
						byte[] bytes = screenShot.EncodeToPNG();
						System.IO.File.WriteAllBytes(filename, bytes);
						Destroy(screenShot);
					}
					else
					{
						// The multiplier scales the saved image: 2 at 1920x1080 gives 3840x2160.
						Application.CaptureScreenshot(filename, m_SizeMultiplier);
					}
				}
			}
		}
		else
		{
			// While paused or switched off, game time follows real time again.
			Time.captureFramerate = 0;
		}
	}
}
