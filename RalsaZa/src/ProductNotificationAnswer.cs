/*
 * Holds one answer to a notification: a data string, a date and a position. The coordinates are
 * strings, unlike the floats in Location, so they are kept exactly as given and are not parsed
 * here.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[Serializable]
	[DataContract]
	public class ProductNotificationAnswer: BaseClass
	{
		private string _Data;
		[DataMember]
		public string Data
		{
			get { return _Data; }
			set { _Data = value; }
		}

		private DateTime _Date;
		[DataMember]
		public DateTime Date
		{
			get { return _Date; }
			set { _Date = value; }
		}

		private string _Latitude;
		[DataMember]
		public string Latitude
		{
			get { return _Latitude; }
			set { _Latitude = value; }
		}

		private string _Longitude;
		[DataMember]
		public string Longitude
		{
			get { return _Longitude; }
			set { _Longitude = value; }
		}
	}
}
