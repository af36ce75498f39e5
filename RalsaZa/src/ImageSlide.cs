/*
 * Describes an image slideshow shown as an AR object: its items, a display time, a transition
 * type, a link and optional background music with a volume. All members are plain properties, so
 * the item array is replaced whole through the setter rather than grown in place.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ImageSlide : ARObject
    {
        //Fields
        private string _LinkUrl;
        private int _Time;
        private TransitionType _Transition;
        /// <summary>
        /// Starts empty for objects built with new; data contract deserialization skips this
        /// initializer, so Items can be null when the stream lacks it.
        /// </summary>
        private ImageSlideItem[] _Items = new ImageSlideItem[] { };
        private string _MusicUrl;
        /// <summary>
        /// MusicVolume is not clamped, so any float, including a negative one, is stored as given.
        /// </summary>
        private float _MusicVolume;

        //Properties
        [DataMember()]
        public string LinkUrl
        {
            get
            {
                return _LinkUrl;
            }
            set
            {
                _LinkUrl = value;
            }
        }

        [DataMember()]
        public string MusicUrl
        {
            get
            {
                return _MusicUrl;
            }
            set
            {
                _MusicUrl = value;
            }
        }

        [DataMember()]
        public float MusicVolume
        {
            get
            {
                return _MusicVolume;
            }
            set
            {
                _MusicVolume = value;
            }
        }

        [DataMember()]
        public ImageSlideItem[] Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }

        [DataMember()]
        public int Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
            }
        }

        [DataMember()]
        public TransitionType Transition
        {
            get
            {
                return _Transition;
            }
            set
            {
                _Transition = value;
            }
        }
    }

}
