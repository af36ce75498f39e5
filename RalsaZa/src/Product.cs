/*
 * Holds one product's descriptive text, ownership IDs, flags, image URLs, a timestamp and a
 * location with a radius. It also holds the nested data the rest of the model hangs from: an array
 * of markers, each with its own AR objects, plus effects and notifications. Everything is a plain
 * get/set pair, so the object graph is built and changed by assigning arrays and objects from
 * outside. The array, Location and DataSet members start non-null on construction, while string
 * members start null.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class Product: BaseClass
    {
        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Description;
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Instructions;
        [DataMember]
        public string Instructions
        {
            get { return _Instructions; }
            set { _Instructions = value; }
        }

        private string _Tags;
        [DataMember]
        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }

        /// <summary>
        /// Language reuses the TextToSpeechLanguage enum that TTSParagraph and TextToSpeech also
        /// use.
        /// </summary>
        private TextToSpeechLanguage _Language;
        [DataMember]
        public TextToSpeechLanguage Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        /// <summary>
        /// ProjectID is stored as given; nothing here checks it against the Project whose Products
        /// list holds this product.
        /// </summary>
        private long _ProjectID;
        [DataMember]
        public long ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        /// <summary>
        /// Markers can hold any subtype listed on Marker; replacing the array replaces the whole
        /// set, so adding one marker means building a new array.
        /// </summary>
        private Marker[] _Markers = new Marker[] { };
        [DataMember]
        public Marker[] Markers
        {
            get { return _Markers; }
            set { _Markers = value; }
        }

        private bool _SimultaneousVideoPlay;
        [DataMember]
        public bool SimultaneousVideoPlay
        {
            get { return _SimultaneousVideoPlay; }
            set { _SimultaneousVideoPlay = value; }
        }

        /// <summary>
        /// Count, UserID and CurrentRegisteredDevices are longs with no range checks, and this
        /// class changes them only through their setters.
        /// </summary>
        private long _Count;
        [DataMember]
        public long Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private long _UserID;
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// Available, SmartTerrain, Searchable and ShowAds all default to false on a new product.
        /// </summary>
        private bool _Available;
        [DataMember]
        public bool Available
        {
            get { return _Available; }
            set { _Available = value; }
        }

        private string _Token;
        [DataMember]
        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        private ProductScope _Scope;
        [DataMember]
        public ProductScope Scope
        {
            get { return _Scope; }
            set { _Scope = value; }
        }

        /// <summary>
        /// An unset TimeStamp is DateTime.MinValue; the DateTimeKind of an assigned value is kept,
        /// and nothing here converts it.
        /// </summary>
        private DateTime _TimeStamp;
        [DataMember]
        public DateTime TimeStamp
        {
            get { return _TimeStamp; }
            set { _TimeStamp = value; }
        }

        private string _ImagePortraitUrl;
        [DataMember]
        public string ImagePortraitUrl
        {
            get { return _ImagePortraitUrl; }
            set { _ImagePortraitUrl = value; }
        }

        private string _ImageLandscapeUrl;
        [DataMember]
        public string ImageLandscapeUrl
        {
            get { return _ImageLandscapeUrl; }
            set { _ImageLandscapeUrl = value; }
        }

        private bool _SmartTerrain;
        [DataMember]
        public bool SmartTerrain
        {
            get { return _SmartTerrain; }
            set { _SmartTerrain = value; }
        }

        private bool _Searchable;
        [DataMember]
        public bool Searchable
        {
            get { return _Searchable; }
            set { _Searchable = value; }
        }

        private string _GoImmersive;
        [DataMember]
        public string GoImmersive
        {
            get { return _GoImmersive; }
            set { _GoImmersive = value; }
        }

        private string _PrintableUrl;
        [DataMember]
        public string PrintableUrl
        {
            get { return _PrintableUrl; }
            set { _PrintableUrl = value; }
        }

        /// <summary>
        /// DataSet is resolved in the RalsaZa namespace; nothing here is shown to be the framework
        /// type of that name.
        /// </summary>
        private DataSet _DataSet = new DataSet();
        [DataMember]
        public DataSet DataSet
        {
            get { return _DataSet; }
            set { _DataSet = value; }
        }

        private bool _ShowAds;
        [DataMember]
        public bool ShowAds
        {
            get { return _ShowAds; }
            set { _ShowAds = value; }
        }

        private long _CurrentRegisteredDevices;
        [DataMember]
        public long CurrentRegisteredDevices
        {
            get { return _CurrentRegisteredDevices; }
            set { _CurrentRegisteredDevices = value; }
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Location starts as a new object at 0, 0 rather than null; the data-contract serializer
        /// does not run this initializer, so reading data without a Location leaves it null.
        /// </summary>
        private Location _Location = new Location();
        [DataMember]
        public Location Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        /// <summary>
        /// LocationRadius is an int with no unit or range check here, and zero is the default.
        /// </summary>
        private int _LocationRadius;
        [DataMember]
        public int LocationRadius
        {
            get { return _LocationRadius; }
            set { _LocationRadius = value; }
        }

        private string _Picture;
        [DataMember]
        public string Picture
        {
            get { return _Picture; }
            set { _Picture = value; }
        }
        
        /// <summary>
        /// Effects and Notifications start empty on a new product, so they can be enumerated
        /// without a null check until null is assigned.
        /// </summary>
        private PostProcessingEffect[] _Effects = new PostProcessingEffect[] { };
        [DataMember]
        public PostProcessingEffect[] Effects
        {
            get { return _Effects; }
            set { _Effects = value; }
        }
        
        private ProductNotification[] _Notifications = new ProductNotification[] { };
        [DataMember]
        public ProductNotification[] Notifications
        {
            get { return _Notifications; }
            set { _Notifications = value; }
        }
    }
}
