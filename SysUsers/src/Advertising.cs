/*
 * Advertising is a serializable record for one ad entry: a name, URLs, a weight, counters, a start
 * date, an enabled flag, a type and a plan ID, on top of the ID inherited from BaseClass. Every
 * property only reads or writes its backing field, with no validation or side effects, so keeping
 * the values consistent is up to the calling code.
 */
using System;

namespace SysUsers
{
    /// <summary>
    /// As a data contract, this class is serialized by DataContractSerializer only through the
    /// members marked DataMember. With no Order values set, the serializer writes the base ID first
    /// and then these members in alphabetical order, not in declaration order.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Advertising : BaseClass
    {
        string _Name;
        /// <summary>
        /// Count and StartingCount are doubles that start at 0. Nothing here ties one to the other
        /// or stops either from going negative.
        /// </summary>
        double _Count;
        string _Url;
        double _Weight;
        string _LinkUrl;
        /// <summary>
        /// An unset Type holds the enum's zero value.
        /// </summary>
        AdvertisingType _Type;
        /// <summary>
        /// UserPlanID is a bare long that starts at 0, and no code here checks it against any
        /// plan's ID.
        /// </summary>
        long _UserPlanID;
        double _StartingCount;
        /// <summary>
        /// An unset StartingDate is DateTime.MinValue, not the current time.
        /// </summary>
        DateTime _StartingDate;
        bool _Enabled;

        [System.Runtime.Serialization.DataMemberAttribute()]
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
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                _Url = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                _Weight = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Count
        {
            get
            {
                return _Count;
            }
            set
            {
                _Count = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkUrl
        {
            get
            {
                return _LinkUrl;
            }
            set
            {
                _LinkUrl = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AdvertisingType Type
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
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserPlanID
        {
            get
            {
                return _UserPlanID;
            }
            set
            {
                _UserPlanID = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double StartingCount
        {
            get
            {
                return _StartingCount;
            }
            set
            {
                _StartingCount = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime StartingDate
        {
            get
            {
                return _StartingDate;
            }
            set
            {
                _StartingDate = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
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
