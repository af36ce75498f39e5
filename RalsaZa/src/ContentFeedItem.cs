/*
 * Holds one entry of a content feed: its title, date, content text and link, each a plain get/set
 * property.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class ContentFeedItem
    {
        //Fields
        private string _Title;
        /// <summary>
        /// DateTime is a value type, so an item whose date was never set holds DateTime.MinValue
        /// rather than null, and consumers that need to detect a missing date must compare against
        /// that value.
        /// </summary>
        private DateTime _Date;
        private string _Content;
        private string _LinkUrl;

        //Properties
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
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }

        [DataMember()]
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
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
    }

}
