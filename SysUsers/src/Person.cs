/*
 * Holds a user's personal data as plain settable properties with no validation; Users fills it
 * from query rows and reads it back when writing users.
 */
using System;

namespace SysUsers
{
    /// <summary>
    /// The personal data of a user; its ID is the user's ID.
    /// </summary>
    public class Person : Entity
    {
        string _Name;
        string _Email;
        /// <summary>
        /// Users writes a null, empty or blank value as null.
        /// </summary>
        string _Mobile;
        /// <summary>
        /// Stays at DateTime.MinValue when unset, which Users writes as a null birth date.
        /// </summary>
        DateTime _BirthDate;
        /// <summary>
        /// InsertUser sends this, but when reading users Users fills Credentials.Enabled from the
        /// Enabled column, not this.
        /// </summary>
        bool _Enabled;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                _Email = value;
            }
        }
        public string Mobile
        {
            get
            {
                return _Mobile;
            }
            set
            {
                _Mobile = value;
            }
        }
        public DateTime BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                _BirthDate = value;
            }
        }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
    }
}
