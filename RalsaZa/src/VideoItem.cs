/*
 * VideoItem holds one video entry: its remote URL, local path, title, description and sphere
 * references, all serializable data members. The constructors fill the first two, three or four
 * string fields in that fixed order and leave the rest null. References starts as an empty array
 * in every constructor.
 */
using System;
using System.Runtime.Serialization;



namespace RalsaZa
{
	[ Serializable ]
	[ DataContract() ] public class VideoItem:BaseClass
	{
		/// <summary>
		/// Leaves every string null and References empty; fields are then filled through the
		/// property setters.
		/// </summary>
		public VideoItem()
		{
			
		}
		/// <summary>
		/// Sets only url and localPath; Title and Description stay null.
		/// </summary>
		public VideoItem( string url, string localPath )
		{
			this._Url = url;
			this._LocalPath = localPath;
		}
		public VideoItem( string url, string localPath, string title )
		{
			this._Url = url;
			this._LocalPath = localPath;
			this._Title = title;
		}
		/// <summary>
		/// Fills all four strings; References still starts empty and must be set through its
		/// property.
		/// </summary>
		public VideoItem( string url, string localPath, string title, string description )
		{
			this._Url = url;
			this._LocalPath = localPath;
			this._Title = title;
			this._Description = description;
		}
		[ DataMember() ] public string Url
		{
			get{ return _Url;} set{ _Url=value;}
		}
		[ DataMember() ] public string LocalPath
		{
			get{ return _LocalPath;} set{ _LocalPath=value;}
		}
		[ DataMember() ] public string Title
		{
			get{ return _Title;} set{ _Title=value;}
		}
		[ DataMember() ] public string Description
		{
			get{ return _Description;} set{ _Description=value;}
		}
		[ DataMember() ] public SphereReference[] References
		{
			get{ return _References;} set{ _References=value;}
		}
		private string _Url = null;
		private string _LocalPath = null;
		private string _Title = null;
		private string _Description = null;
		private SphereReference[] _References = new SphereReference[0];
	}
}
