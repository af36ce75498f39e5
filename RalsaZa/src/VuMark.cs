/*
 * Marker subtype adding a VuMark type and its value, kept as a string whatever the type; Type
 * starts as Numeric.
 */
using System;
using System.Runtime.Serialization;



namespace RalsaZa
{
	[ Serializable ]
	[ DataContract() ] public class VuMark:Marker
	{
		[ DataMember() ] public VuMarkType Type
		{
			get{ return _Type;} set{ _Type=value;}
		}
		[ DataMember() ] public string Value
		{
			get{ return _Value;} set{ _Value=value;}
		}
		private VuMarkType _Type = VuMarkType.Numeric;
		private string _Value = null;
	}
}
