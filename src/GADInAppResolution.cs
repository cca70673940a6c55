/// <summary>
/// Four resolution results, with RESOLUTION_SUCCESS as 0 and the other outcomes as 1 to 3.
/// </summary>
public enum GADInAppResolution  {

	RESOLUTION_SUCCESS			= 0,
	RESOLUTION_FAILURE		 	= 1,
	RESOLUTION_INVALID_PRODUCT	= 2,
	RESOLUTION_CANCELLED		= 3

}
