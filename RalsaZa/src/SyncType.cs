/*
 * Syncs by time or by sentence; Time, value zero, is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum SyncType
	{
		[ EnumMember() ] Time,
		[ EnumMember() ] Sentence
	}
}
