using UnityEngine;

/// <summary>
/// Chunks are the currency; the count is kept in the save so it lasts between runs.
/// </summary>
public class chunksManager : MonoBehaviour {
	private const string CHUNKS_KEY = "chunks";

	public static int chunks {
		get { return saveManager.GetInt(CHUNKS_KEY); }
		set { saveManager.SetInt(CHUNKS_KEY, value); }
	}
}
