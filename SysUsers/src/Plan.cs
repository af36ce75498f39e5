/*
 * Plan holds a set of limits, a price and feature flags under the inherited ID, and it is the base
 * class of UserPlan. Each property simply stores its field, so no Max limit or flag is enforced
 * here, and code elsewhere must read and apply them. Unlike Advertising, this class has no
 * DataContract attribute, and none of its properties is marked DataMember.
 */
namespace SysUsers
{
    /// <summary>
    /// A new Plan has a null Name, 0 in every long and in Price, false in every bool, and the zero
    /// value of PlanIntervalType.
    /// </summary>
    public class Plan : BaseClass
    {
        string _Name;
        /// <summary>
        /// Interval is a PlanIntervalType, and no code here derives dates or prices from it.
        /// </summary>
        PlanIntervalType _Interval;
        /// <summary>
        /// MaxProductCount and MaxProducts are separate fields: setting one leaves the other
        /// unchanged, and nothing here keeps them in step.
        /// </summary>
        long _MaxProductCount;
        long _MaxProjects;
        long _MaxProducts;
        long _MaxMarkersPerProduct;
        /// <summary>
        /// The size limits are plain longs with no unit stated in this code, and a value of 0 is
        /// stored as it is rather than treated as a special case.
        /// </summary>
        long _MaxImageSize;
        long _MaxVideoSize;
        long _MaxAsset3DSize;
        /// <summary>
        /// MaxWorkspaceSize is stored apart from the per-asset size limits, and nothing here checks
        /// that those limits fit within it.
        /// </summary>
        long _MaxWorkspaceSize;
        /// <summary>
        /// MaxTTSChars is a long like the other limits, and nothing here counts characters against
        /// it.
        /// </summary>
        long _MaxTTSChars;
        /// <summary>
        /// Price is a double, so an amount such as 9.99 is held as a binary floating-point value
        /// and may not add up exactly in sums.
        /// </summary>
        double _Price;
        /// <summary>
        /// The bool fields from ChangeScope to ProximityMarketing are independent of each other,
        /// and setting one never changes another.
        /// </summary>
        bool _ChangeScope;
        bool _ChangeAds;
        bool _DevicesLocations;
        /// <summary>
        /// ContentFeedMaxQuality is a long rather than a flag, so it holds a level that no code
        /// here bounds, and negative values are accepted.
        /// </summary>
        long _ContentFeedMaxQuality;
        bool _ProductNotifications;
        bool _ProductFX;
        bool _ProductLocation;
        bool _Immersion;
        bool _MixedReality;
        bool _ProximityMarketing;


        /// <summary>
        /// The setter accepts any string for Name, including an empty string or null.
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public PlanIntervalType Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                _Interval = value;
            }
        }
        public long MaxProductCount
        {
            get
            {
                return _MaxProductCount;
            }
            set
            {
                _MaxProductCount = value;
            }
        }
        public long MaxProjects
        {
            get
            {
                return _MaxProjects;
            }
            set
            {
                _MaxProjects = value;
            }
        }
        public long MaxProducts
        {
            get
            {
                return _MaxProducts;
            }
            set
            {
                _MaxProducts = value;
            }
        }
        public long MaxMarkersPerProduct
        {
            get
            {
                return _MaxMarkersPerProduct;
            }
            set
            {
                _MaxMarkersPerProduct = value;
            }
        }
        public long MaxImageSize
        {
            get
            {
                return _MaxImageSize;
            }
            set
            {
                _MaxImageSize = value;
            }
        }
        public long MaxVideoSize
        {
            get
            {
                return _MaxVideoSize;
            }
            set
            {
                _MaxVideoSize = value;
            }
        }
        public long MaxAsset3DSize
        {
            get
            {
                return _MaxAsset3DSize;
            }
            set
            {
                _MaxAsset3DSize = value;
            }
        }
        public long MaxWorkspaceSize
        {
            get
            {
                return _MaxWorkspaceSize;
            }
            set
            {
                _MaxWorkspaceSize = value;
            }
        }
        public long MaxTTSChars
        {
            get
            {
                return _MaxTTSChars;
            }
            set
            {
                _MaxTTSChars = value;
            }
        }
        public double Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
            }
        }
        public bool ChangeScope
        {
            get
            {
                return _ChangeScope;
            }
            set
            {
                _ChangeScope = value;
            }
        }
        public bool ChangeAds
        {
            get
            {
                return _ChangeAds;
            }
            set
            {
                _ChangeAds = value;
            }
        }
        public bool DevicesLocations
        {
            get
            {
                return _DevicesLocations;
            }
            set
            {
                _DevicesLocations = value;
            }
        }
        public long ContentFeedMaxQuality
        {
            get
            {
                return _ContentFeedMaxQuality;
            }
            set
            {
                _ContentFeedMaxQuality = value;
            }
        }
        public bool ProductNotifications
        {
            get
            {
                return _ProductNotifications;
            }
            set
            {
                _ProductNotifications = value;
            }
        }
        public bool ProductFX
        {
            get
            {
                return _ProductFX;
            }
            set
            {
                _ProductFX = value;
            }
        }
        public bool ProductLocation
        {
            get
            {
                return _ProductLocation;
            }
            set
            {
                _ProductLocation = value;
            }
        }
        public bool Immersion
        {
            get
            {
                return _Immersion;
            }
            set
            {
                _Immersion = value;
            }
        }
        public bool MixedReality
        {
            get
            {
                return _MixedReality;
            }
            set
            {
                _MixedReality = value;
            }
        }
        public bool ProximityMarketing
        {
            get
            {
                return _ProximityMarketing;
            }
            set
            {
                _ProximityMarketing = value;
            }
        }
    }
}
