/*
 * Chooses ground or mid-air placement, with no Any option; Ground is zero and the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum PlaneMode
	{
		[ EnumMember() ] Ground,
		[ EnumMember() ] MidAir
	}
}
