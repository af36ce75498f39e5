/*
 * ARObject that shows a web page, given by Url or EmbedCode, sized by IWidth and IHeight and
 * scaled along an axis pair. Properties pass straight to fields with no checks. Width and height
 * start at 0, and Scale starts at XtoY.
 */
using System;
using System.Runtime.Serialization;



namespace RalsaZa
{
	[ Serializable ]
	[ DataContract() ] public class WebView:ARObject
	{
		[ DataMember() ] public string Url
		{
			get{ return _Url;} set{ _Url=value;}
		}
		[ DataMember() ] public int IWidth
		{
			get{ return _IWidth;} set{ _IWidth=value;}
		}
		[ DataMember() ] public int IHeight
		{
			get{ return _IHeight;} set{ _IHeight=value;}
		}
		[ DataMember() ] public WebViewScaleType Scale
		{
			get{ return _Scale;} set{ _Scale=value;}
		}
		[ DataMember() ] public bool CheckFBO
		{
			get{ return _CheckFBO;} set{ _CheckFBO=value;}
		}
		[ DataMember() ] public string EmbedCode
		{
			get{ return _EmbedCode;} set{ _EmbedCode=value;}
		}
		private bool _CheckFBO = false;
		private int _IWidth = 0;
		private int _IHeight = 0;
		private string _Url = null;
		private WebViewScaleType _Scale = WebViewScaleType.XtoY;
		private string _EmbedCode = null;
	}
}
