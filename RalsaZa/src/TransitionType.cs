/*
 * Transition style, slide or fade; Slide, value zero, is the default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum TransitionType
	{
		[ EnumMember() ] Slide,
		[ EnumMember() ] Fade
	}
}
