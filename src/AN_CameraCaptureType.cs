/*
 * Two capture kinds: thumbnail is 0 and full-size photo is 1.
 */
using UnityEngine;

public enum AN_CameraCaptureType {

	Thumbnail = 0,
	FullSizePhoto = 1
}
