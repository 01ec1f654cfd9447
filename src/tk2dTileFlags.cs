[System.Flags]
public enum tk2dTileFlags
{
	/// <summary>
	/// Flags occupy the high byte, so they can be ORed with a value held in the lower bits.
	/// </summary>
	None = 0x00000000,		// No change
	FlipX = 0x01000000, 	// X flip, then rotate
	FlipY = 0x02000000, 	// Y flip, then rotate
	Rot90 = 0x04000000, 	// rotate
}
