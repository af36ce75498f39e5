/*
 * Extends Marker with plane-related settings: a plane mode, UI, light-estimation, cloud-anchor and
 * background-renderer flags, two float distances, a photosphere URL and two enum modes. It keeps
 * the ProductID and ARObjects inherited from Marker, and it is one of the types Marker lists for
 * XML and data-contract serialization, so it can sit in a Product's Markers array.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable]
    [DataContract]
    public class GrounPlane : Marker
    {
        /// <summary>
        /// _EnableUIMode is declared ahead of _Mode but exposed after it; this order has no effect
        /// on the output, because the data-contract serializer writes members without an Order
        /// alphabetically and binary formatting matches fields by name.
        /// </summary>
        private bool _EnableUIMode;
        private PlaneMode _Mode;
        [DataMember]
        public PlaneMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        [DataMember]
        public bool EnableUIMode
        {
            get { return _EnableUIMode; }
            set { _EnableUIMode = value; }
        }

        private float _PlaneFinderHeight;
        [DataMember]
        public float PlaneFinderHeight
        {
            get { return _PlaneFinderHeight; }
            set { _PlaneFinderHeight = value; }
        }

        private float _MidAirPositionerDistance;
        [DataMember]
        public float MidAirPositionerDistance
        {
            get { return _MidAirPositionerDistance; }
            set { _MidAirPositionerDistance = value; }
        }

        /// <summary>
        /// The URL is stored as given; nothing here checks its format or that it is set.
        /// </summary>
        private string _PhotosphereUrl;
        [DataMember]
        public string PhotosphereUrl
        {
            get { return _PhotosphereUrl; }
            set { _PhotosphereUrl = value; }
        }

        private bool _EnableLightEstimation;
        [DataMember]
        public bool EnableLightEstimation
        {
            get { return _EnableLightEstimation; }
            set { _EnableLightEstimation = value; }
        }

        private bool _EnableCloudAnchor;
        [DataMember]
        public bool EnableCloudAnchor
        {
            get { return _EnableCloudAnchor; }
            set { _EnableCloudAnchor = value; }
        }

        private PlaneFindingModeType _PlaneFindingMode;
        [DataMember]
        public PlaneFindingModeType PlaneFindingMode
        {
            get { return _PlaneFindingMode; }
            set { _PlaneFindingMode = value; }
        }

        private AugmentedFaceModeType _AugmentedFaceMode;
        [DataMember]
        public AugmentedFaceModeType AugmentedFaceMode
        {
            get { return _AugmentedFaceMode; }
            set { _AugmentedFaceMode = value; }
        }

        private bool _EnableBackgroundRenderer;
        [DataMember]
        public bool EnableBackgroundRenderer
        {
            get { return _EnableBackgroundRenderer; }
            set { _EnableBackgroundRenderer = value; }
        }
    }
} 
