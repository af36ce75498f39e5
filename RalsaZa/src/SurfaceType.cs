/*
 * Surface shape: a flat Plane, the zero default, or one of two curved variants.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum SurfaceType
	{
		[ EnumMember() ] Plane,
		[ EnumMember() ] CurvedPlane90,
		[ EnumMember() ] CurvedPlane180
	}
}
