/*
 * Marks a product public or private; Unknown, value zero, is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum ProductScope
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] Public,
		[ EnumMember() ] Private
	}
}
