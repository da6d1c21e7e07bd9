#if UNITY_5_4

// New Ps4Input API.
namespace UnityEngine.PS4
{
    public sealed class PS4Input
    {
        public static Vector3 GetLastAcceleration(int id)
        {
            return Vector3.zero;
        }

        public static Vector3 GetLastGyro(int id)
        {
            return Vector3.zero;
        }

        public static Vector3 GetLastMoveAcceleration(int slot, int index)
        {
            return Vector3.zero;
        }

        public static Vector3 GetLastMoveGyro(int slot, int index)
        {
            return Vector3.zero;
        }

        public static Vector4 GetLastOrientation(int id)
        {
            return Vector4.zero;
        }

        public static void GetLastTouchData(int id, out int touchNum, out int touch0x, out int touch0y, out int touch0id, out int touch1x, out int touch1y, out int touch1id)
        {
            touchNum = 0;
            touch0x = 0;
            touch0y = 0;
            touch0id = 0;
            touch1x = 0;
            touch1y = 0;
            touch1id = 0;
        }

        public static void GetPadControllerInformation(int id, out float touchpixelDensity, out int touchResolutionX, out int touchResolutionY, out int analogDeadZoneLeft, out int analogDeadZoneright, out ConnectionType connectionType)
        {
            touchpixelDensity = 0;
            touchResolutionX = 0;
            touchResolutionY = 0;
            analogDeadZoneLeft = 0;
            analogDeadZoneright = 0;
            connectionType = ConnectionType.Local;
        }

        /// <summary>
        ///   <para>Retrieves controller information.</para>
        /// </summary>
        /// <param name="id">Controller id.</param>
        /// <param name="connectionType">Returns 0 if pad is connected directly to PS4 system, 1 if pad is connected to remote device.</param>
        /// <param name="touchpixelDensity">Touchpad pixel density.</param>
        /// <param name="touchResolutionX">Touchpad X resolution.</param>
        /// <param name="touchResolutionY">Touchpad Y resolution.</param>
        /// <param name="analogDeadZoneLeft">Left analog stick dead zone.</param>
        /// <param name="analogDeadZoneright">Right analog stick dead zone.</param>
        public static void GetPadControllerInformation_INTERNAL(int id, out float touchpixelDensity, out int touchResolutionX, out int touchResolutionY, out int analogDeadZoneLeft, out int analogDeadZoneright, out int connectionType)
        {
            touchpixelDensity = 0;
            touchResolutionX = 0;
            touchResolutionY = 0;
            analogDeadZoneLeft = 0;
            analogDeadZoneright = 0;
            connectionType = 0;
        }

        public static System.IntPtr Internal_PadGetUsersDetails(int slot)
        {
            return System.IntPtr.Zero;
        }

        public static System.IntPtr Internal_PadRefreshUsersDetails(int slot)
        {
            return System.IntPtr.Zero;
        }

        public static int MoveGetAnalogButton(int slot, int index)
        {
            return 0;
        }

        public static int MoveGetButtons(int slot, int index)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Gathers input intended for use with PlayStation®Move library for motion tracking.</para>
        /// </summary>
        public static System.IntPtr MoveGetControllerInputForTracking()
        {
            return System.IntPtr.Zero;
        }

        /// <summary>
        ///   <para>Retrieves authorised user's handles to all connected PlayStation®Move motion controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Allocated size of handle array.</param>
        /// <returns>
        ///   <para>Number of handles written to Array.</para>
        /// </returns>
        public static int MoveGetUsersMoveHandles(int maxNumberControllers)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves authorised user's handles to all connected PlayStation®Move motion controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Allocated size of handle array.</param>
        /// <param name="primaryHandles">The array of handles.</param>
        /// <returns>
        ///   <para>Number of handles written to Array.</para>
        /// </returns>
        public static int MoveGetUsersMoveHandles(int maxNumberControllers, int[] primaryHandles)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves authorised user's handles to all connected PlayStation®Move motion controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Allocated size of handle array.</param>
        /// <param name="primaryHandles">The array of handles.</param>
        /// <param name="secondaryHandles">The array of handles.</param>
        /// <returns>
        ///   <para>Number of handles written to Array.</para>
        /// </returns>
        public static int MoveGetUsersMoveHandles(int maxNumberControllers, int[] primaryHandles, int[] secondaryHandles)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Determines whether the specified PlayStation®Move controller is connected.</para>
        /// </summary>
        /// <param name="slot">Specifies the slot of the user.</param>
        /// <param name="index">Specifies the index of the controller.</param>
        /// <returns>
        ///   <para>TRUE if the controller is connected, FALSE if not.</para>
        /// </returns>
        public static bool MoveIsConnected(int slot, int index)
        {
            return false;
        }

        /// <summary>
        ///   <para>Controls the lightsphere(s) on PlayStation® Move motion controller</para>
        /// </summary>
        /// <param name="slot">Specifies the slot of the user.</param>
        /// <param name="index">Specifies the index of the controller.</param>
        /// <param name="red">Non-negative 0 to 255 max luminance red value.</param>
        /// <param name="green">Non-negative 0 to 255 max luminance green value.</param>
        /// <param name="blue">Non-negative 0 to 255 max luminance blue value.</param>
        /// <returns>
        ///   <para>0 for success, &lt; 0 for errors.</para>
        /// </returns>
        public static int MoveSetLightSphere(int slot, int index, int red, int green, int blue)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Controls the haptics feature on PlayStation® Move motion controllers</para>
        /// </summary>
        /// <param name="slot">Specifies the slot of the user.</param>
        /// <param name="index">Specifies the index of the controller.</param>
        /// <param name="motor">Between 0 and 255. 255 is maximum vibration.</param>
        /// <returns>
        ///   <para>0 if resulted call succeeds, or a negative value if an error occurs.</para>
        /// </returns>
        public static int MoveSetVibration(int slot, int index, int motor)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves user and controller information relating to the user in the specified slot.</para>
        /// </summary>
        /// <param name="slot">User slot to query for</param>
        /// <returns>
        ///   <para>ILoggedInUser instance containing information about the specified user.</para>
        /// </returns>
        public static LoggedInUser PadGetUsersDetails(int slot)
        {
            return default(LoggedInUser);
        }

        /// <summary>
        ///   <para>Retrieves handles to currently connected PlayStation® Touch *controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Maximum number of controllers to retrieve handles for.</param>
        /// <param name="handles">Array of handles.</param>
        /// <returns>
        ///   <para>Number of controller handles retrieved for controllers which are currently connected.</para>
        /// </returns>
        public static int PadGetUsersPadHandles(int maxNumberControllers, int[] handles)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves handles to currently connected PlayStation® Move controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Maximum number of controllers to retrieve handles for.</param>
        /// <returns>
        ///   <para>Number of controller handles retrieved for controllers which are currently connected.</para>
        /// </returns>
        public static int PadGetUsersPadHandles(int maxNumberControllers)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves handles to currently connected additional PlayStation® Touch *controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Maximum number of controllers to retrieve handles for.</param>
        /// <returns>
        ///   <para>Number of controller handles retrieved for controllers which are currently connected.</para>
        /// </returns>
        public static int PadGetUsersPadHandles2(int maxNumberControllers)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Retrieves handles to currently connected additional PlayStation® Touch *controllers.</para>
        /// </summary>
        /// <param name="maxNumberControllers">Maximum number of controllers to retrieve handles for.</param>
        /// <param name="handles">Array of handles.</param>
        /// <returns>
        ///   <para>Number of controller handles retrieved for controllers which are currently connected.</para>
        /// </returns>
        public static int PadGetUsersPadHandles2(int maxNumberControllers, int[] handles)
        {
            return 0;
        }

        /// <summary>
        ///   <para>Determines whether the controller specified by ID is connected.</para>
        /// </summary>
        /// <param name="id">ID of the controller to determine connectivity for.</param>
        /// <returns>
        ///   <para>True if the controller specified by ID is currently connected. False otherwise.</para>
        /// </returns>
        public static bool PadIsConnected(int id)
        {
            return false;
        }

        /// <summary>
        ///   <para>Attempts to relogin specified user slot.</para>
        /// </summary>
        /// <param name="slot">User slot to refresh</param>
        /// <returns>
        ///   <para>ILoggedInUser instance containing information on the user from the specified user slot.</para>
        /// </returns>
        public static LoggedInUser PadRefreshUsersDetails(int slot)
        {
            return default(LoggedInUser);
        }

        /// <summary>
        ///   <para>Resets the light bar color of the specified controller identified by slot) back to default.</para>
        /// </summary>
        /// <param name="id">Controller ID of the controller to reset.</param>
        public static void PadResetLightBar(int id)
        {
        }

        /// <summary>
        ///   <para>Resets the controller state on the specified controller identified by id.</para>
        /// </summary>
        /// <param name="id">PadControllerID to reset.</param>
        public static void PadResetOrientation(int id)
        {
        }

        /// <summary>
        ///   <para>Enables / Disables the angular velocity deadband on the specified controller identified by id.</para>
        /// </summary>
        /// <param name="id">PadControllerID to enable/disable.</param>
        /// <param name="bEnable">State of angular velocity deadband.</param>
        public static void PadSetAngularVelocityDeadbandState(int id, bool bEnable)
        {
        }

        /// <summary>
        ///   <para>Enables / Disables the tilt correction on the specified controller identified by id.</para>
        /// </summary>
        /// <param name="id">PadControllerID to enable/disable.</param>
        /// <param name="bEnable">State of the motion sensors.</param>
        public static void PadSetMotionSensorState(int id, bool bEnable)
        {
        }

        /// <summary>
        ///   <para>Sets the light bar color of the specified controller identified by slot) to that of color.</para>
        /// </summary>
        /// <param name="id">Controller ID of the controller to modify.</param>
        /// <param name="red">Value for red lightbar.</param>
        /// <param name="green">Value for the green lightbar.</param>
        /// <param name="blue">Value for the blue lightbar.</param>
        public static void PadSetLightBar(int id, int red, int green, int blue)
        {
        }

        /// <summary>
        ///   <para>Enables / Disables the tilt correction on the specified controller identified by id.</para>
        /// </summary>
        /// <param name="id">PadControllerID to enable/disable.</param>
        /// <param name="bEnable">State of tilt correction.</param>
        public static void PadSetTiltCorrectionState(int id, bool bEnable)
        {
        }

        /// <summary>
        ///   <para>Sets the vibration of the specified controller identified by id.</para>
        /// </summary>
        /// <param name="id">PadControllerID to modify.</param>
        /// <param name="largeMotor">Large vibration motor. Accepts values from 0 (off) to 255 (max).</param>
        /// <param name="smallMotor">Small vibration motor. Accepts values from 0 (off) to 255 (max).</param>
        public static void PadSetVibration(int id, int largeMotor, int smallMotor)
        {
        }

        public static void TriggerOnUserServiceEvent(uint eventtype, uint userid)
        {
        }

        /// <summary>
        ///   <para>Describes the connection status of a game controller.</para>
        /// </summary>
        public enum ConnectionType
        {
            /// <summary>
            ///   <para>The controller is connected to the PlayStation®4 system.</para>
            /// </summary>
            Local = 0,
            /// <summary>
            ///   <para>The controller is connected via the PlayStation®Vita system.</para>
            /// </summary>
            RemoteVita = 1,
            /// <summary>
            ///   <para>The controller is connected via the DUALSHOCK®4 controller.</para>
            /// </summary>
            RemoteDualshock4 = 2,
        };

        public struct LoggedInUser
        {
            /// <summary>
            ///   <para>Current status of user.</para>
            /// </summary>
            public int status;
            /// <summary>
            ///   <para>Specifies whether or not this user is user 1.</para>
            /// </summary>
            public bool primaryUser;
            /// <summary>
            ///   <para>Unique PlayStation Network ID for this user.</para>
            /// </summary>
            public int userId;
            /// <summary>
            ///   <para>Colour associated with DualShock 4.</para>
            /// </summary>
            public int color;
            /// <summary>
            ///   <para>User name for corresponding to the PlayStation Network id.</para>
            /// </summary>
            public string userName;
            /// <summary>
            ///   <para>Handle for the user's first PlayStation Move controller.</para>
            /// </summary>
            public int padHandle;
            /// <summary>
            ///   <para>Handle for the user's first PlayStation Move controller.</para>
            /// </summary>
            public int move0Handle;
            /// <summary>
            ///   <para>Handle for the user's second PlayStation Move controller.</para>
            /// </summary>
            public int move1Handle;
        }

        public delegate void UserServiceEventDelegate(uint eventtype, uint userid);

        public static UserServiceEventDelegate OnUserServiceEvent;
    }
}
#endif
