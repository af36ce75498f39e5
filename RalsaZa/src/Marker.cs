/*
 * Serves as the base type for tracking targets. Six subtypes are listed in the XmlInclude and
 * KnownType attributes, so both serializers accept them wherever a Marker is expected, and each
 * marker holds its own ARObjects.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalsaZa
{
    [Serializable]
    [XmlInclude(typeof(FrameMarker))]
    [XmlInclude(typeof(ImageTarget))]
    [XmlInclude(typeof(ObjectTarget))]
    [XmlInclude(typeof(UserDefinedTarget))]
    [XmlInclude(typeof(GrounPlane))]
    [XmlInclude(typeof(VuMark))]
    [DataContract]
    [KnownType(typeof(FrameMarker))]
    [KnownType(typeof(ImageTarget))]
    [KnownType(typeof(ObjectTarget))]
    [KnownType(typeof(UserDefinedTarget))]
    [KnownType(typeof(GrounPlane))]
    [KnownType(typeof(VuMark))]
    public class Marker : BaseClass
    {
        /// <summary>
        /// ProductID is set independently; these setters do not check it against the Product whose
        /// Markers array holds this marker.
        /// </summary>
        private long _ProductID;
        [DataMember]
        public long ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        private ARObject[] _ARObjects = new ARObject[] { };
        [DataMember]
        public ARObject[] ARObjects
        {
            get { return _ARObjects; }
            set { _ARObjects = value; }
        }

    }
}
