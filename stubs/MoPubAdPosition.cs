// Stand-in for the MoPub SDK's banner position enum: only the position src/ uses.
public enum MoPubAdPosition {
	TopLeft
}
