/*
 * Four plus-button sizes; SIZE_STANDARD is 3, so the zero default is SIZE_SMALL.
 */
using UnityEngine;


public enum AN_PlusBtnSize  {

	SIZE_SMALL		= 0,
	SIZE_MEDIUM		= 1,
	SIZE_TALL		= 2,
	SIZE_STANDARD	= 3
}
