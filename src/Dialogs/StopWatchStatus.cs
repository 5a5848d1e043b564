/*
 * The three states of a stopwatch, starting at Ready.
 */
using System.Windows.Forms;
using static SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder.Dialogs {
	public enum StopWatchStatus {
		Ready,
		Start,
		Stop
	}
}
