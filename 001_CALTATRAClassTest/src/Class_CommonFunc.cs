/*
 * Plays Windows system sounds through the user32 MessageBeep call, offering error and OK sounds as
 * failure and success cues.
 */
namespace CALTATRA.ClassTest
{
    public class Class_CommonFunc
    {

        #region MessageBeep user32.dll

        public enum MessageBeepType
        {
            DEFAULT = -1,
            OK = 0x00000000,
            ERROR = 0x00000010,
            QUESTION = 0x00000020,
            WARNING = 0x00000030,
            INFORMATION = 0x00000040,
        }

        [System.Runtime.InteropServices.DllImport("User32.dll", SetLastError = true)]
        public static extern bool MessageBeep(MessageBeepType type);
        public static void FailBeep()
        {
            // The returned bool is ignored, so a failed beep goes unnoticed.
            MessageBeep(MessageBeepType.ERROR);
        }

        public static void SuccessBeep()
        {
            MessageBeep(MessageBeepType.OK);
        }

        #endregion
    }
}
