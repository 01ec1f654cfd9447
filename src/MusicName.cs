/// <summary>
/// Background music tracks: UIBackground is zero and GameBackground is one.
/// </summary>
public enum MusicName {
	UIBackground,
	GameBackground,
}
