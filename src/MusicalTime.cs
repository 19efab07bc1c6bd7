public static class MusicalTime
{
	public const int BEATS_PER_BAR = 4;

	// Bars and beats are counted from 1, as musicians do.
	public static int GetBars(float beats) { return (int)(beats / BEATS_PER_BAR) + 1; }
	public static int GetBeats(float beats) { return (int)(beats % BEATS_PER_BAR) + 1; }
}
