/*
 * Extends ImageTarget with the cylinder measurements side length, top diameter and bottom
 * diameter, stored as floats with no checks.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    /// <summary>
    /// ImageTarget lists this type as a known type and an XML include, which lets the serializers
    /// write and read it where an ImageTarget is expected.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class CylinderTarget : ImageTarget
    {
        //Fields
        private float _SideLength;
        private float _TopDiameter;
        private float _BottomDiameter;

        //Properties
        [DataMember()]
        public float SideLength
        {
            get
            {
                return _SideLength;
            }
            set
            {
                _SideLength = value;
            }
        }
        [DataMember()]
        public float TopDiameter
        {
            get
            {
                return _TopDiameter;
            }
            set
            {
                _TopDiameter = value;
            }
        }

        [DataMember()]
        public float BottomDiameter
        {
            get
            {
                return _BottomDiameter;
            }
            set
            {
                _BottomDiameter = value;
            }
        }
    }
}
