// Stand-in for the engine's CanvasGroup (namespace UnityEngine), which fades a UI branch as one.
// Nothing is drawn: it keeps the group's alpha.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
