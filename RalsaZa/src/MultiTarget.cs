/*
 * Extends ImageTarget with three float cube dimensions: width, height and length. They are stored
 * without unit or range checks, and all three are zero on a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class MultiTarget : ImageTarget
    {
        private float _CubeWidth;
        [DataMember]
        public float CubeWidth
        {
            get { return _CubeWidth; }
            set { _CubeWidth = value; }
        }

        private float _CubeHeight;
        [DataMember]
        public float CubeHeight
        {
            get { return _CubeHeight; }
            set { _CubeHeight = value; }
        }

        private float _CubeLength;
        [DataMember]
        public float CubeLength
        {
            get { return _CubeLength; }
            set { _CubeLength = value; }
        }
    } 
}
