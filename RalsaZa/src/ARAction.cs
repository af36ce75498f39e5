/*
 * Holds one serializable action record: a type, an interaction count and a target string, each
 * exposed as a plain get/set property with no checks.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    /// <summary>
    /// Serializable lets binary formatters copy the private fields, while DataContract makes the
    /// data contract serializer use only the DataMember properties below.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class ARAction
    {
        //Fields
        private ARActionType _Type;
        private int _Interactions;
        private string _Target;

        //Properties
        [DataMember()]
        public ARActionType Type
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
        public int Interactions
        {
            get
            {
                return _Interactions;
            }
            set
            {
                _Interactions = value;
            }
        }

        [DataMember()]
        public string Target
        {
            get
            {
                return _Target;
            }
            set
            {
                _Target = value;
            }
        }
    }
}
