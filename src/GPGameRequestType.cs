/*
 * Request types are numbered from 1, so the zero default matches no member.
 */
using UnityEngine;

public enum GPGameRequestType  {

	TYPE_GIFT 	= 1,
	TYPE_WISH 	= 2
}
