/// <summary>
/// Contract for writing and reading an object's visual state through a UnitySerializer.
/// </summary>
public interface IScanVisualSerializer {
	void serializeVisualState(UnitySerializer a_US);
	void deserializeVisualState(UnitySerializer a_US);
}
