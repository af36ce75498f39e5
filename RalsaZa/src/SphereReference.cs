/*
 * Holds three double rotations, an item index and a title, with no check on the index's range.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
	/// <summary>
	/// The type has [Serializable] but no [DataContract], so the data-contract serializer writes
	/// its private fields by name, and renaming a field changes that data; the public properties
	/// still drive XmlSerializer.
	/// </summary>
	[Serializable]
	public class SphereReference
	{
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

        private int _ItemIndexToGo;
        [DataMember]
        public int ItemIndexToGo
        {
            get { return _ItemIndexToGo; }
            set { _ItemIndexToGo = value; }
        }

        private string _Title;
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
    }
}
