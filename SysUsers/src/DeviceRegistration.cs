/*
 * DeviceRegistration is a data contract record that pairs a device ID with a date, a product ID
 * and a position, on top of the inherited ID. Its properties only read and write their fields.
 */
using System;

namespace SysUsers
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class DeviceRegistration : BaseClass
    {
        /// <summary>
        /// Date is DateTime.MinValue if it is never set.
        /// </summary>
        DateTime _Date;
        string _DeviceID;
        /// <summary>
        /// ProductID is a bare long that nothing here checks, so a value of 0 cannot be told apart
        /// from a value that was never set.
        /// </summary>
        long _ProductID;
        /// <summary>
        /// Latitude and Longitude stay strings, so no parsing, range check or culture-specific
        /// formatting happens here.
        /// </summary>
        string _Latitude;
        string _Longitude;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                _ProductID = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Latitude
        {
            get
            {
                return _Latitude;
            }
            set
            {
                _Latitude = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Longitude
        {
            get
            {
                return _Longitude;
            }
            set
            {
                _Longitude = value;
            }
        }
    }
}
