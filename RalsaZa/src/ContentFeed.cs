/*
 * Describes a content feed shown as an AR object: title, description, link and feed URLs, content
 * width and height, and the feed's items. Items starts as an empty array and either grows through
 * AddItem, which rebuilds the array on each call, or is replaced whole through the Items setter.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ContentFeed : ARObject
    {
        //Fields
        private string _Title;
        private string _Description;
        private string _LinkUrl;
        private string _FeedUrl;
        /// <summary>
        /// Width and height are plain ints with no range check; when unset they are 0.
        /// </summary>
        private int _ContentWidth;
        private int _ContentHeight;

        private ContentFeedItem[] _Items = new ContentFeedItem[] { };

        /// <summary>
        /// Copies the existing items into a list, appends the new one and stores a new array, so a
        /// feed with three items ends with four and the added one last. Null items and duplicates
        /// are accepted as given, and a null Items array makes the Length read throw.
        /// </summary>
        public void AddItem(ContentFeedItem item)
        {
            List<ContentFeedItem> items = new List<ContentFeedItem>();
            for (int i = 0; i < _Items.Length; i++)
            {
                items.Add(_Items[i]);
            }
            items.Add(item);
            _Items = items.ToArray();
        }

        //Properties
        [DataMember()]
        public ContentFeedItem[] Items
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
        public string FeedUrl
        {
            get
            {
                return _FeedUrl;
            }
            set
            {
                _FeedUrl = value;
            }
        }

        [DataMember()]
        public int ContentWidth
        {
            get
            {
                return _ContentWidth;
            }
            set
            {
                _ContentWidth = value;
            }
        }

        [DataMember()]
        public int ContentHeight
        {
            get
            {
                return _ContentHeight;
            }
            set
            {
                _ContentHeight = value;
            }
        }
    }
}
