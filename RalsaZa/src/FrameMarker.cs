/*
 * Extends Marker with one integer marker ID, serialized through its DataMember property; no
 * uniqueness or range is enforced here.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class FrameMarker : Marker
    {
        //Fields
        private int _MarkerID;

        //Properties
        [DataMember()]
        public int MarkerID
        {
            get
            {
                return _MarkerID;
            }
            set
            {
                _MarkerID = value;
            }
        }
    }
}
