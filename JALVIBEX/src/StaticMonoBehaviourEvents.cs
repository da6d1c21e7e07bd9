/// <summary>
/// A persistent object for static code to run its coroutines on, so they survive scene changes.
/// </summary>
public class StaticMonoBehaviourEvents : MonoBehaviourSingletonPersistent<StaticMonoBehaviourEvents>
{
}
