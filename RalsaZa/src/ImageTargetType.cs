using System.Runtime.Serialization;

namespace RalsaZa
{
	/// <summary>
	/// Source of an image target. A new member should be added at the end to keep existing numeric
	/// values.
	/// </summary>
	public enum ImageTargetType
	{
		/// <summary>
		/// The dataSet (xml file & dat  file) has to be placed in the project /assets folder (needs to be defined before "cloud recognition service")
		/// </summary>
		[ EnumMember() ] DataSet,
		/// <summary>
		/// The image url online (needs url + path + file (.jpg or .png) + zoom (100 default value) the end)
		/// </summary>
		[ EnumMember() ] Url
	}
}
