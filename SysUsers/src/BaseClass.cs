/*
 * BaseClass supplies the long ID that Advertising, DeviceRegistration, Entity and Plan inherit,
 * and UserPlan gets it through Plan.
 */
namespace SysUsers
{
    [System.Xml.Serialization.XmlType(Namespace = "urn:SysUsers")]
    [System.Xml.Serialization.XmlRoot(Namespace = "urn:SysUsers")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class BaseClass
    {
        /// <summary>
        /// ID is 0 until a caller sets it.
        /// </summary>
        long _ID;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
    }
}
