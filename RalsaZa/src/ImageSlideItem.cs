/*
 * Holds one slide: an image URL, title, description, link and an array of SphereReference entries.
 * Three constructors let callers set nothing, just the image URL, or the URL and title.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ImageSlideItem : BaseClass
    {
        //Fields
        private string _ImageUrl;
        private string _Title;
        private string _Description;
        private string _LinkUrl;
        /// <summary>
        /// Starts as an empty array under each of the three constructors, since field initializers
        /// run before every constructor body.
        /// </summary>
        private SphereReference[] _References = new SphereReference[] { };

        /// <summary>
        /// Needed because the other constructors stop the compiler from adding a default one, and
        /// XmlSerializer requires a public parameterless constructor.
        /// </summary>
        public ImageSlideItem()
        {
        }

        public ImageSlideItem(string imageUrl)
        {
            _ImageUrl = imageUrl;
        }

        /// <summary>
        /// Sets only the URL and title; Description and LinkUrl stay null and References stays the
        /// empty array.
        /// </summary>
        public ImageSlideItem(string imageUrl, string title)
        {
            _ImageUrl = imageUrl;
            _Title = title;
        }

        //Properties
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
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        [DataMember()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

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
        public SphereReference[] References
        {
            get
            {
                return _References;
            }
            set
            {
                _References = value;
            }
        }
    }

}
