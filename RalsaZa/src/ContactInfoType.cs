/*
 * Lists the channels a contact entry can open, from calls and messaging to website, social sites
 * and location; Call is zero, so it is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum ContactInfoType
	{
		[ EnumMember() ] Call,
		[ EnumMember() ] Email,
		[ EnumMember() ] SMS,
		[ EnumMember() ] WhatsApp,
		[ EnumMember() ] Line,
		[ EnumMember() ] Website,
		[ EnumMember() ] Facebook,
		[ EnumMember() ] Twitter,
		[ EnumMember() ] Youtube,
		[ EnumMember() ] Linkedin,
		[ EnumMember() ] Location,
	}
}
