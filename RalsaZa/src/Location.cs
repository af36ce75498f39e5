/*
 * Holds a latitude and longitude as floats; near longitude 150 a float steps by 2^-16, about
 * 0.000015 degrees or 1.7 m at the equator.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class Location
    {
        private float _Latitude;
        [DataMember]
        public float Latitude
        {
            get { return _Latitude; }
            set { _Latitude = value; }
        }

        private float _Longitude;
        [DataMember]
        public float Longitude
        {
            get { return _Longitude; }
            set { _Longitude = value; }
        }
    } 
}
