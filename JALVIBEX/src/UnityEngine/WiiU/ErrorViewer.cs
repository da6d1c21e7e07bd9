#if UNITY_5_4

using UnityEngine;

namespace UnityEngine.WiiU
{
    public sealed class ErrorViewerArg
    {
        public string   buttonText          { get; set; }
        public ControllerType   controllerType { get; set; }
        public bool     drawDpdCursor       { get; set; }
        public int      errorCode           { get; set; }
        public ErrorType    errorType           { get; set; }
        public int      frameRate           { get; set; }
        public string   leftButtonText      { get; set; }
        public string   mainText            { get; set; }
        public RemoCtrlHoldType remoCtrlHoldType { get; set; }
        public string   rightButtonText     { get; set; }
        public ScreenType   screenType          { get; set; }
        public string   titleText           { get; set; }

        public enum ControllerType: int
        {
            Remo0 = 0,
            Remo1 = 1,
            Remo2 = 2,
            Remo3 = 3,
            None = 4
        }

        public enum ErrorType: int
        {
            Code = 0,
            Text = 1,
            TextBtn = 2,
            Text2Btn = 3
        }

        public enum ScreenType: int
        {
            Tv = 0,
            GamePad = 1,
            Drc = 1,
            Dual = 2
        }

        public enum RemoCtrlHoldType: int
        {
            Normal = 0,
            Side = 1
        }
    }

    public sealed class ErrorViewer
    {

        public enum InvokeResult
        {
            NONE = 0,
            Button = 1,
            LeftButton = 2,
            RightButton = 3,
        }

        public static InvokeResult Invoke(ErrorViewerArg appearArg)
        {
            return InvokeResult.NONE;
        }

        public static int WSAErrorToCafeError(int error)
        {
            return -1;
        }
    }
}
#endif
