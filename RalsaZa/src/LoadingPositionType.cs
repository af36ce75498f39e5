/*
 * Chooses the loading position, on the AR object or the GUI; Unknown is the zero default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum LoadingPositionType
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] ARObject,
		[ EnumMember() ] GUI
	}
}
