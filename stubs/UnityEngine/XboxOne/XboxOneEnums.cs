// Stand-in for the engine's Xbox One module enums that XboxOneInput, XboxOnePLM and the framework's
// Xbox One helpers name. There is no console here: plain enums with the members the code uses, in
// UnityEngine, which those files (global namespace, `using UnityEngine;`) see.
namespace UnityEngine
{
    public enum XboxOneKeyCode { }
    public enum XboxOneGlobalSpeechEventKind { }
    public enum XboxOneActivationKind { Launch }
    public enum XboxOneApplicationExecutionState { Running }
    public enum XboxOneCoreWindowActivationState { }
}
