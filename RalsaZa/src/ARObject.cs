/*
 * Holds the placement and behaviour settings of one item shown on a marker: size, offsets and
 * rotations on three axes, enum settings, flags, a name, a data string and an array of actions.
 * All of these are plain get/set pairs with no checks. Its ID comes from BaseClass, nine
 * subclasses add their own members, and instances travel inside Marker.ARObjects. Each property is
 * marked for the data-contract serializer and is public for XmlSerializer, and each private
 * backing field is what [Serializable] binary formatting writes, so renaming either one changes
 * the data those serializers produce or expect.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace RalsaZa
{

    /// <summary>
    /// The same nine subclasses appear in both the XmlInclude and the KnownType lists, so
    /// XmlSerializer and the data-contract serializer can each write and read a derived instance
    /// held in an ARObject-typed field or array. A new subclass must be added to both lists, or
    /// serializing one of its instances through ARObject throws.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Video))]
    [XmlInclude(typeof(ImageSlide))]
    [XmlInclude(typeof(Asset3D))]
    [XmlInclude(typeof(TextToSpeech))]
    [XmlInclude(typeof(ContentFeed))]
    [XmlInclude(typeof(ContactInfo))]
    [XmlInclude(typeof(WebView))]
    [XmlInclude(typeof(Holder))]
    [XmlInclude(typeof(Assistant))]
    [DataContract]
    [KnownType(typeof(Video))]
    [KnownType(typeof(ImageSlide))]
    [KnownType(typeof(Asset3D))]
    [KnownType(typeof(TextToSpeech))]
    [KnownType(typeof(ContentFeed))]
    [KnownType(typeof(ContactInfo))]
    [KnownType(typeof(WebView))]
    [KnownType(typeof(Holder))]
    [KnownType(typeof(Assistant))]
    public class ARObject : BaseClass
    {
        /// <summary>
        /// Sizes, offsets and rotations are doubles with no unit or range check, so any value,
        /// including a negative number, NaN or infinity, is stored as given.
        /// </summary>
        private double _Width;
        [DataMember]
        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private double _Height;
        [DataMember]
        public double Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private double _OffsetX;
        [DataMember]
        public double OffsetX
        {
            get { return _OffsetX; }
            set { _OffsetX = value; }
        }

        private double _OffsetY;
        [DataMember]
        public double OffsetY
        {
            get { return _OffsetY; }
            set { _OffsetY = value; }
        }

        private double _OffsetZ;
        [DataMember]
        public double OffsetZ
        {
            get { return _OffsetZ; }
            set { _OffsetZ = value; }
        }

        private double _RotationX;
        [DataMember]
        public double RotationX
        {
            get { return _RotationX; }
            set { _RotationX = value; }
        }

        private double _RotationY;
        [DataMember]
        public double RotationY
        {
            get { return _RotationY; }
            set { _RotationY = value; }
        }

        private double _RotationZ;
        [DataMember]
        public double RotationZ
        {
            get { return _RotationZ; }
            set { _RotationZ = value; }
        }

        /// <summary>
        /// An unset enum member holds the enum's zero value, which is also what an object gets when
        /// the member is missing from the serialized data.
        /// </summary>
        private SurfaceType _Surface;
        [DataMember]
        public SurfaceType Surface
        {
            get { return _Surface; }
            set { _Surface = value; }
        }

        private ImmersiveType _Immersive;
        [DataMember]
        public ImmersiveType Immersive
        {
            get { return _Immersive; }
            set { _Immersive = value; }
        }

        private bool _ProjectedShadow;
        [DataMember]
        public bool ProjectedShadow
        {
            get { return _ProjectedShadow; }
            set { _ProjectedShadow = value; }
        }

        private bool _CropProjectedShadow;
        [DataMember]
        public bool CropProjectedShadow
        {
            get { return _CropProjectedShadow; }
            set { _CropProjectedShadow = value; }
        }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Enabled defaults to false on a new object, so an item is off until it is switched on.
        /// </summary>
        private bool _Enabled;
        [DataMember]
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        /// <summary>
        /// A new object starts with an empty array, so Actions is not null until null is assigned;
        /// the data-contract serializer does not run this initializer, so after reading data
        /// without Actions the property is null.
        /// </summary>
        private ARAction[] _Actions = new ARAction[] { };
        [DataMember]
        public ARAction[] Actions
        {
            get { return _Actions; }
            set { _Actions = value; }
        }

        private string _Data;
        [DataMember]
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        private int _ActionsShowDistance;
        [DataMember]
        public int ActionsShowDistance
        {
            get { return _ActionsShowDistance; }
            set { _ActionsShowDistance = value; }
        }

        private bool _MarkerlessTracking;
        [DataMember]
        public bool MarkerlessTracking
        {
            get { return _MarkerlessTracking; }
            set { _MarkerlessTracking = value; }
        }

        private bool _MarkerlessTrackingUpdate;
        [DataMember]
        public bool MarkerlessTrackingUpdate
        {
            get { return _MarkerlessTrackingUpdate; }
            set { _MarkerlessTrackingUpdate = value; }
        }

        private bool _ActivateOnFirstTracking;
        [DataMember]
        public bool ActivateOnFirstTracking
        {
            get { return _ActivateOnFirstTracking; }
            set { _ActivateOnFirstTracking = value; }
        }

        private PlaneManagerModeType _PlaneManagerMode;
        [DataMember]
        public PlaneManagerModeType PlaneManagerMode
        {
            get { return _PlaneManagerMode; }
            set { _PlaneManagerMode = value; }
        }
    }
}
