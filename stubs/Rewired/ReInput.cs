// Stand-in for the Rewired input plug-in's entry point and players (Rewired.ReInput, Rewired.Player).
// No device is polled: every player reads the engine stand-in's keyboard (UnityEngine.Input) through
// the one action-to-key table below. SetVibration keeps the last level asked of each motor.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        /// <summary>There is nothing to set up, so input is ready unless the host says otherwise.</summary>
        public static bool isReady { get { return ReadyForHost; } }
        // Host-facing: false plays input whose manager has not initialised yet.
        public static bool ReadyForHost = true;
        public static readonly PlayerList players = new PlayerList();

        public sealed class PlayerList
        {
            readonly List<Player> m_Players = new List<Player>();

            /// <summary>The player with that id (made on first ask), or null for a negative id.</summary>
            public Player GetPlayer(int playerId)
            {
                if (playerId < 0) return null;
                while (m_Players.Count <= playerId) m_Players.Add(new Player());
                return m_Players[playerId];
            }
        }
    }

    public class Player
    {
        /// <summary>
        /// Action name to keys. A button action is down while one of its positive keys is; an axis reads
        /// +1 while a positive key is held, -1 while a negative one is (both: 0).
        /// </summary>
        static readonly Dictionary<string, KeyCode[][]> s_Actions = new Dictionary<string, KeyCode[][]>
        {
            { "Pause", Keys(KeyCode.Escape) },
            { "Cancel", Keys(KeyCode.Escape) },
            { "UICancel", Keys(KeyCode.Escape) },
            { "UISubmit", Keys(KeyCode.Return) },
            { "Jump", Keys(KeyCode.Space) },
            { "Scan", Keys(KeyCode.F) },
            { "Fire", Keys(KeyCode.Mouse0) },
            { "TabLeft", Keys(KeyCode.Q) },
            { "TabRight", Keys(KeyCode.E) },
            { "DpadUp", Keys(KeyCode.UpArrow) },
            { "DpadDown", Keys(KeyCode.DownArrow) },
            { "UIVertical", Axis(new[] { KeyCode.UpArrow, KeyCode.W }, new[] { KeyCode.DownArrow, KeyCode.S }) },
            { "MoveVertical", Axis(new[] { KeyCode.UpArrow, KeyCode.W }, new[] { KeyCode.DownArrow, KeyCode.S }) },
            { "UIHorizontal", Axis(new[] { KeyCode.RightArrow, KeyCode.D }, new[] { KeyCode.LeftArrow, KeyCode.A }) },
            { "MoveHorizontal", Axis(new[] { KeyCode.RightArrow, KeyCode.D }, new[] { KeyCode.LeftArrow, KeyCode.A }) },
        };

        static KeyCode[][] Keys(params KeyCode[] positive) { return new[] { positive, new KeyCode[0] }; }
        static KeyCode[][] Axis(KeyCode[] positive, KeyCode[] negative) { return new[] { positive, negative }; }

        readonly Dictionary<int, float> m_Vibration = new Dictionary<int, float>();

        internal Player() { }

        public bool GetButton(string actionName) { return AnyPositive(actionName, Input.GetKey); }
        public bool GetButtonDown(string actionName) { return AnyPositive(actionName, Input.GetKeyDown); }

        static bool AnyPositive(string actionName, System.Func<KeyCode, bool> test)
        {
            KeyCode[][] keys = Find(actionName);
            if (keys == null) return false;
            foreach (KeyCode k in keys[0]) if (test(k)) return true;
            return false;
        }

        public float GetAxis(string actionName)
        {
            KeyCode[][] keys = Find(actionName);
            if (keys == null) return 0f;
            float v = 0f;
            foreach (KeyCode k in keys[0]) if (Input.GetKey(k)) { v += 1f; break; }
            foreach (KeyCode k in keys[1]) if (Input.GetKey(k)) { v -= 1f; break; }
            return v;
        }

        /// <summary>Keeps the level for that motor; nothing shakes here, so the duration is not kept.</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration) { m_Vibration[motorIndex] = motorLevel; }

        /// <summary>The last level SetVibration gave that motor (0 if none).</summary>
        public float GetVibration(int motorIndex)
        {
            float level;
            return m_Vibration.TryGetValue(motorIndex, out level) ? level : 0f;
        }

        static KeyCode[][] Find(string actionName)
        {
            KeyCode[][] keys;
            if (actionName != null && s_Actions.TryGetValue(actionName, out keys)) return keys;
            Debug.LogWarning("Rewired: no action named [" + actionName + "].");
            return null;
        }
    }
}
