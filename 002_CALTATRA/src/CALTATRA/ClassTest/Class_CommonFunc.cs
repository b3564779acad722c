/*
 * Plays sounds through the MessageBeep function in Coredll: FailBeep plays the error sound and
 * SuccessBeep plays the OK sound.
 */
namespace CALTATRA.ClassTest
{
	public class Class_CommonFunc {
		[System.Runtime.InteropServices.DllImport("Coredll", EntryPoint="MessageBeep", SetLastError=true)]
		private static extern bool MessageBeep(CALTATRA.ClassTest.Class_CommonFunc.MessageBeepType type);
		public static void FailBeep() {
			MessageBeep(MessageBeepType.ERROR);
		}
		public static void SuccessBeep() {
			MessageBeep(MessageBeepType.OK);
		}
		public Class_CommonFunc() {
		}
		/// <summary>
		/// Each value is passed unchanged to MessageBeep as its sound type.
		/// </summary>
		public enum MessageBeepType : int {
			DEFAULT = -1,
			OK = 0,
			ERROR = 16,
			QUESTION = 32,
			WARNING = 48,
			INFORMATION = 64,
		}
	}
}
