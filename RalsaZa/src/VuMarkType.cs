/*
 * Value encodings for a VuMark: numeric, string or bytes; Numeric is zero.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum VuMarkType
	{
		[ EnumMember() ] Numeric,
		[ EnumMember() ] String,
		[ EnumMember() ] Bytes
	}
}
