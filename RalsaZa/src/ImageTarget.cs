/*
 * Extends Marker with an image-based target: a target string, an extended-tracking flag, a target
 * type, an image URL and a width in meters. It is the base of CylinderTarget and MultiTarget, and
 * it declares them to both serializers so a member typed as ImageTarget can hold and round-trip
 * either subclass.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    [XmlInclude(typeof(CylinderTarget))]
    [XmlInclude(typeof(MultiTarget))]
    [KnownType(typeof(CylinderTarget))]
    [KnownType(typeof(MultiTarget))]
    public class ImageTarget : Marker
    {
        //Fields
        private string _Target;
        private bool _ExtendedTracking;
        private ImageTargetType _Type;
        private string _ImageUrl;
        private float _WidthInMeters;

        //Properties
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

        [DataMember()]
        public bool ExtendedTracking
        {
            get
            {
                return _ExtendedTracking;
            }
            set
            {
                _ExtendedTracking = value;
            }
        }

        [DataMember()]
        public ImageTargetType Type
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
        public string ImageUrl
        {
            get
            {
                return _ImageUrl;
            }
            set
            {
                _ImageUrl = value;
            }
        }

        [DataMember()]
        public float WidthInMeters
        {
            get
            {
                return _WidthInMeters;
            }
            set
            {
                _WidthInMeters = value;
            }
        }
    }

}
