/*
 * Holds one notification of a Product: an enum type, a data string, a creation date, an expiration
 * date and the answers given to it, with its ID from BaseClass.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	[Serializable]
	[DataContract]
	public class ProductNotification: BaseClass
	{
        private ProductNotificationType _Type;
        [DataMember]
        public ProductNotificationType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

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

        /// <summary>
        /// Nothing here checks that ExpirationDate comes after Date; both are DateTime.MinValue
        /// when unset.
        /// </summary>
        private DateTime _ExpirationDate;
        [DataMember]
        public DateTime ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }

        /// <summary>
        /// Starts as an empty array, so a new notification has zero answers rather than null.
        /// </summary>
        private ProductNotificationAnswer[] _Answers = new ProductNotificationAnswer[] { };
		[DataMember]
		public ProductNotificationAnswer[] Answers
		{
			get { return _Answers; }
			set { _Answers = value; }
		}
	}
}
