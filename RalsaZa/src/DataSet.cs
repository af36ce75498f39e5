/*
 * Holds the URL of a .dat file and the URL of an .xml file for a data set, as plain string
 * properties that are neither checked nor fetched here.
 */
using System;
using System.Runtime.Serialization;
namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class DataSet
    {
        //Fields
        private string _DatFileUrl;
        private string _XmlFileUrl;

        //Properties
        [DataMember()]
        public string DatFileUrl
        {
            get
            {
                return _DatFileUrl;
            }
            set
            {
                _DatFileUrl = value;
            }
        }

        [DataMember()]
        public string XmlFileUrl
        {
            get
            {
                return _XmlFileUrl;
            }
            set
            {
                _XmlFileUrl = value;
            }
        }
    }
}
