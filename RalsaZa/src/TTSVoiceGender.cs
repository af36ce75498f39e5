/*
 * Picks a female or male voice, with Unknown as the zero default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum TTSVoiceGender
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] Female,
		[ EnumMember() ] Male
	}
}
