/*
 * Describes a tracked object as a Marker subtype with a target string, an extended-tracking flag,
 * three float dimensions and an optional mask. ObjectTargetMask, declared alongside it, carries
 * its own size, offset, rotation, URL, length and version and is reached through the Mask
 * property. Both types are plain containers with no checks.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class ObjectTarget : Marker
    {
        private string _Target;
        [DataMember]
        public string Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        private bool _ExtendedTracking;
        [DataMember]
        public bool ExtendedTracking
        {
            get { return _ExtendedTracking; }
            set { _ExtendedTracking = value; }
        }

        /// <summary>
        /// Length, Height and Width are floats here, while ARObject uses doubles for its size, so
        /// values copied from there lose precision beyond about seven significant digits.
        /// </summary>
        private float _Length;
        [DataMember]
        public float Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        private float _Height;
        [DataMember]
        public float Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private float _Width;
        [DataMember]
        public float Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Mask has no initializer, unlike the array members elsewhere, so it is null on a new
        /// ObjectTarget until a mask is assigned, and code reading Mask.Width must handle that.
        /// </summary>
        private ObjectTargetMask _Mask;
        [DataMember]
        public ObjectTargetMask Mask
        {
            get { return _Mask; }
            set { _Mask = value; }
        }
    }

    /// <summary>
    /// A mask's offsets and rotations are floats on the same three axes as an ARObject's; nothing
    /// here relates the mask's size to the target's own Width, Height and Length.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ObjectTargetMask
    {
        private float _Width;
        [DataMember]
        public float Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private float _Height;
        [DataMember]
        public float Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private float _OffsetX;
        [DataMember]
        public float OffsetX
        {
            get { return _OffsetX; }
            set { _OffsetX = value; }
        }

        private float _OffsetY;
        [DataMember]
        public float OffsetY
        {
            get { return _OffsetY; }
            set { _OffsetY = value; }
        }

        private float _OffsetZ;
        [DataMember]
        public float OffsetZ
        {
            get { return _OffsetZ; }
            set { _OffsetZ = value; }
        }

        private float _RotationX;
        [DataMember]
        public float RotationX
        {
            get { return _RotationX; }
            set { _RotationX = value; }
        }

        private float _RotationY;
        [DataMember]
        public float RotationY
        {
            get { return _RotationY; }
            set { _RotationY = value; }
        }

        private float _RotationZ;
        [DataMember]
        public float RotationZ
        {
            get { return _RotationZ; }
            set { _RotationZ = value; }
        }

        private string _Url;
        [DataMember]
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        private float _Length;
        [DataMember]
        public float Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        /// <summary>
        /// Version is an int that defaults to zero; nothing here increments or compares it.
        /// </summary>
        private int _Version;
        [DataMember]
        public int Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
    }
}
