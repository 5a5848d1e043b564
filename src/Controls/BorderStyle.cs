/*
 * Line styles for drawing borders, each with a fixed numeric value.
 */
namespace SportsDriveRecorder.Controls {
	public enum BorderStyle {
		None = 0,
		Dash = 2,
		DashDot = 4,
		DashDotDot = 5,
		Dot = 3,
		Solid = 1
	}
}
