using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	/// <summary>
	/// Viewer mode. None is the default because it has value 0.
	/// </summary>
	[ Serializable ]
	[ DataContract ] public enum ImmersiveType
	{
		/// <summary>
		/// Immersive view is not used
		/// </summary>
		[ EnumMember() ] None,
		/// <summary>
		/// HMD full-screen viewer mode.
		/// </summary>
		[ EnumMember() ] FullScreen,
		/// <summary>
		/// HMD 360 degree viewer mode.
		/// </summary>
		[ EnumMember() ] Im360
	}
}
