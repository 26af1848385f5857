// Stand-in for the Everyplay video-recording SDK.

// As on a device without recording support: IsSupported() is false and nothing is ever recorded or played.
public static class Everyplay
{
	public static bool IsSupported() { return false; }
	public static bool IsRecording() { return false; }
	public static void StartRecording() { }
	public static void StopRecording() { }
	public static void PauseRecording() { }
	public static void ResumeRecording() { }
	public static void PlayLastRecording() { }
}
