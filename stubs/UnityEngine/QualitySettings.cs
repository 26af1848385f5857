// Stand-in for the engine's QualitySettings and QualityLevel: the chosen level is kept (UnityEngine).
namespace UnityEngine
{
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Fantastic;
		public static void SetQualityLevel(int index) { currentLevel = (QualityLevel)index; }
	}
}
