/*
 * Describes a 3D asset placed as an AR object: where to load it from, its name and version, and a
 * block of immersion settings for camera position, speed and bob, photo sphere, scales and asset
 * offset. Every property stores and returns its field unchanged, so no range or null checks happen
 * here, and consumers must validate values themselves. Data contract serialization writes the
 * DataMember properties and creates objects without running field initializers.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract()]
    public class Asset3D : ARObject
    {
        //Fields
        private string _Url;
        /// <summary>
        /// Starts as an empty string for objects built with new, so AssetName reads as empty rather
        /// than null; an object read by the data contract serializer skips this initializer and
        /// keeps null if the stream lacks AssetName.
        /// </summary>
        private string _AssetName = "";
        private int _Version;
        /// <summary>
        /// The camera and asset positions are kept as separate X, Y and Z floats rather than a
        /// vector type, so each axis serializes as its own member and all default to 0.
        /// </summary>
        private float _ImmersionCameraPositionX;
        private float _ImmersionCameraPositionY;
        private float _ImmersionCameraPositionZ;
        private string _ImmersionPhotoSphereUrl;
        /// <summary>
        /// Scale, speed and sphere scale default to 0 when unset, not 1, so a consumer reading a
        /// record that never set them gets zero values.
        /// </summary>
        private float _ImmersionAssetScale;
        private float _ImmersionCameraSpeed;
        /// <summary>
        /// Defaults to false, so camera bob is off unless set.
        /// </summary>
        private bool _ImmersionCameraBob;
        private float _ImmersionSphereScale;
        private float _ImmersionAssetPositionX;
        private float _ImmersionAssetPositionY;
        private float _ImmersionAssetPositionZ;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        private LoadingPositionType _LoadingPosition;

        //Properties
        [DataMember()]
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

        [DataMember()]
        public string AssetName
        {
            get
            {
                return _AssetName;
            }
            set
            {
                _AssetName = value;
            }
        }

        /// <summary>
        /// Version is an int with no meaning enforced here; nothing in this class compares or
        /// increments it.
        /// </summary>
        [DataMember()]
        public int Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }

        [DataMember()]
        public float ImmersionCameraPositionX
        {
            get
            {
                return _ImmersionCameraPositionX;
            }
            set
            {
                _ImmersionCameraPositionX = value;
            }
        }

        [DataMember()]
        public float ImmersionCameraPositionY
        {
            get
            {
                return _ImmersionCameraPositionY;
            }
            set
            {
                _ImmersionCameraPositionY = value;
            }
        }

        [DataMember()]
        public float ImmersionCameraPositionZ
        {
            get
            {
                return _ImmersionCameraPositionZ;
            }
            set
            {
                _ImmersionCameraPositionZ = value;
            }
        }

        [DataMember()]
        public string ImmersionPhotoSphereUrl
        {
            get
            {
                return _ImmersionPhotoSphereUrl;
            }
            set
            {
                _ImmersionPhotoSphereUrl = value;
            }
        }

        [DataMember()]
        public float ImmersionAssetScale
        {
            get
            {
                return _ImmersionAssetScale;
            }
            set
            {
                _ImmersionAssetScale = value;
            }
        }

        [DataMember()]
        public float ImmersionCameraSpeed
        {
            get
            {
                return _ImmersionCameraSpeed;
            }
            set
            {
                _ImmersionCameraSpeed = value;
            }
        }

        [DataMember()]
        public bool ImmersionCameraBob
        {
            get
            {
                return _ImmersionCameraBob;
            }
            set
            {
                _ImmersionCameraBob = value;
            }
        }

        [DataMember()]
        public float ImmersionSphereScale
        {
            get
            {
                return _ImmersionSphereScale;
            }
            set
            {
                _ImmersionSphereScale = value;
            }
        }

        [DataMember()]
        public float ImmersionAssetPositionX
        {
            get
            {
                return _ImmersionAssetPositionX;
            }
            set
            {
                _ImmersionAssetPositionX = value;
            }
        }

        [DataMember()]
        public float ImmersionAssetPositionY
        {
            get
            {
                return _ImmersionAssetPositionY;
            }
            set
            {
                _ImmersionAssetPositionY = value;
            }
        }

        [DataMember()]
        public float ImmersionAssetPositionZ
        {
            get
            {
                return _ImmersionAssetPositionZ;
            }
            set
            {
                _ImmersionAssetPositionZ = value;
            }
        }

        [DataMember()]
        public LoadingPositionType LoadingPosition
        {
            get
            {
                return _LoadingPosition;
            }
            set
            {
                _LoadingPosition = value;
            }
        }
    }
}
