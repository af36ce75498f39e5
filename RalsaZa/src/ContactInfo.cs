/*
 * Wraps the contact entries of an AR object as one ContactInfoItem array, which starts empty for
 * objects built with new and is replaced whole by the setter.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ContactInfo : ARObject
    {
        //Fields
        private ContactInfoItem[] _Items = new ContactInfoItem[] { };

        //Properties
        [DataMember()]
        public ContactInfoItem[] Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }
    }
}
