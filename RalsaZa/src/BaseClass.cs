/*
 * Gives every derived data type a long ID, which defaults to zero and is written ahead of the
 * derived type's own members.
 */
using System;
using System.Runtime.Serialization;


namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class BaseClass
    {
        private long _ID;
        [DataMember]
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

    }
}
