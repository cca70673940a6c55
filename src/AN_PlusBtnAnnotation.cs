/*
 * Three annotation styles for a plus button, numbered 0 to 2, with none as 0.
 */
using UnityEngine;


public enum AN_PlusBtnAnnotation  {

	ANNOTATION_NONE		= 0,
	ANNOTATION_BUBBLE	= 1,
	ANNOTATION_INLINE	= 2
}
