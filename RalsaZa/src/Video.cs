/*
 * Video is an ARObject carrying a video source, an optional list of items, chroma-key settings,
 * playback flags and background music, all exposed as data members for serialization. Every
 * property is a plain get/set over a private field with no validation, so setters accept null
 * arrays and any float. Fields start as null, false or zero, except the two arrays, which start
 * empty so code looping over Items or Triggers right after construction needs no null check.
 */
using System;
using System.Runtime.Serialization;



namespace RalsaZa
{
	[ Serializable ]
	[ DataContract() ] public class Video:ARObject
	{
		[ DataMember() ] public Trigger[] Triggers
		{
			get{ return _Triggers;} set{ _Triggers=value;}
		}
		[ DataMember() ] public string Url
		{
			get{ return _Url;} set{ _Url=value;}
		}
		[ DataMember() ] public string LocalPath
		{
			get{ return _LocalPath;} set{ _LocalPath=value;}
		}
		[ DataMember() ] public string KeyframeUrl
		{
			get{ return _KeyframeUrl;} set{ _KeyframeUrl=value;}
		}
		[ DataMember() ] public bool KeepAspectRatio
		{
			get{ return _KeepAspectRatio;} set{ _KeepAspectRatio=value;}
		}
		[ DataMember() ] public bool ChromaKey
		{
			get{ return _ChromaKey;} set{ _ChromaKey=value;}
		}
		/// <summary>
		/// Kept as a raw string; nothing here parses it or checks its format.
		/// </summary>
		[ DataMember() ] public string ChromaKeyColor
		{
			get{ return _ChromaKeyColor;} set{ _ChromaKeyColor=value;}
		}
		/// <summary>
		/// Threshold and smoothing both start at 0 and have no range check, so any float, negative
		/// included, is stored as given.
		/// </summary>
		[ DataMember() ] public float ChromaKeyThreshold
		{
			get{ return _ChromaKeyThreshold;} set{ _ChromaKeyThreshold=value;}
		}
		[ DataMember() ] public float ChromaKeySmoothing
		{
			get{ return _ChromaKeySmoothing;} set{ _ChromaKeySmoothing=value;}
		}
		[ DataMember() ] public bool AutoPlay
		{
			get{ return _AutoPlay;} set{ _AutoPlay=value;}
		}
		[ DataMember() ] public bool HidePlayIcon
		{
			get{ return _HidePlayIcon;} set{ _HidePlayIcon=value;}
		}
		[ DataMember() ] public VideoItem[] Items
		{
			get{ return _Items;} set{ _Items=value;}
		}
		[ DataMember() ] public string MusicUrl
		{
			get{ return _MusicUrl;} set{ _MusicUrl=value;}
		}
		/// <summary>
		/// Starts at 0 when not set, even if MusicUrl is given.
		/// </summary>
		[ DataMember() ] public float MusicVolume
		{
			get{ return _MusicVolume;} set{ _MusicVolume=value;}
		}
		private VideoItem[] _Items = new VideoItem[0];
		private string _KeyframeUrl = null;
		private string _Url = null;
		private string _LocalPath = null;
		private bool _KeepAspectRatio = false;
		private bool _ChromaKey = false;
		private string _ChromaKeyColor = null;
		private float _ChromaKeyThreshold = 0;
		private float _ChromaKeySmoothing = 0;
		private bool _AutoPlay = false;
		private bool _HidePlayIcon = false;
		private Trigger[] _Triggers = new Trigger[0];
		private string _MusicUrl = null;
		private float _MusicVolume = 0;
	}
}
