/*
 * All six ordered pairs of the X, Y and Z axes; XtoY is zero and WebView's default.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[ Serializable ]
	[ DataContract ] public enum WebViewScaleType
	{
		[ EnumMember() ] XtoY,
		[ EnumMember() ] XtoZ,
		[ EnumMember() ] YtoX,
		[ EnumMember() ] YtoZ,
		[ EnumMember() ] ZtoX,
		[ EnumMember() ] ZtoY
	}
}
