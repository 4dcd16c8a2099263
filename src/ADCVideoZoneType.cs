/*
 * Lists the video zone kinds a caller can pick, with None first.
 */
using MATSDK;

public enum ADCVideoZoneType {
	None,
	Interstitial,
	V4VC
}
