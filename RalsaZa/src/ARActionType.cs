/*
 * Names the actions a user can take on an item; Unknown, value zero, is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum ARActionType
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] Like,
		[ EnumMember() ] Share,
		[ EnumMember() ] AddTo,
		[ EnumMember() ] Speech,
		[ EnumMember() ] More
	}
}
