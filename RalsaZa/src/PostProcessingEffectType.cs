/*
 * Names one post-processing effect per member; Unknown is the zero default, and each member
 * serializes by its name.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum PostProcessingEffectType
	{
		[ EnumMember() ] Unknown,
		[ EnumMember() ] Bloom,
		[ EnumMember() ] ColorCorrection,
		[ EnumMember() ] TiltShift,
		[ EnumMember() ] ChromaticAberration
	}
}
