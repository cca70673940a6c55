/// <summary>
/// Lowercase member names with implicit values 0 to 3, in the order large, normal, small, square.
/// </summary>
public enum FacebookProfileImageSize {
	large,
	normal,
	small,
	square,
}
