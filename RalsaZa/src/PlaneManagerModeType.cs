/*
 * Restricts plane placement to any, ground or mid-air; Any, value zero, is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum PlaneManagerModeType
	{
		[ EnumMember() ] Any,
		[ EnumMember() ] Ground,
		[ EnumMember() ] MidAir
	}
}
