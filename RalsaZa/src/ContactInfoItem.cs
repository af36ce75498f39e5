/*
 * Holds one contact entry: a type plus address, subject and body strings, all plain properties
 * with no validation.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ContactInfoItem : BaseClass
    {
        //Fields
        private string _Address;
        private string _Body;
        private string _Subject;
        /// <summary>
        /// The Type enum is stored independently of the strings; nothing here checks that Address
        /// suits it or that Subject and Body are set, so consumers must handle null strings.
        /// </summary>
        private ContactInfoType _Type;

        //Properties
        [DataMember()]
        public ContactInfoType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        [DataMember()]
        public string Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
            }
        }

        [DataMember()]
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                _Subject = value;
            }
        }

        [DataMember()]
        public string Body
        {
            get
            {
                return _Body;
            }
            set
            {
                _Body = value;
            }
        }
    }
}
