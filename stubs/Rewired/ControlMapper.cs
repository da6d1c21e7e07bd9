// Stand-in for Rewired's Control Mapper (Rewired.UI.ControlMapper.ControlMapper), the screen where a
// player remaps controls. Nothing is drawn and there are no maps to edit or save: it keeps whether it
// is open. The last one to wake is Instance. (The game's own ICustomSelectable shares this namespace.)
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public static ControlMapper Instance { get; private set; }

        public bool isOpen { get; private set; }

        void Awake() { Instance = this; }
        void OnDestroy() { if (Instance == this) Instance = null; }

        public void Open() { isOpen = true; }

        /// <summary>Closes the mapper; save would store the edited maps, and there are none here.</summary>
        public void Close(bool save) { isOpen = false; }
    }
}
