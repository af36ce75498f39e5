/*
 * Kinds of product notification: plain message, yes/no question or poll; Unknown is the zero
 * default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum ProductNotificationType
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] Message,
		[ EnumMember() ] QuestionYesNo,
		[ EnumMember() ] Poll
	}
}
