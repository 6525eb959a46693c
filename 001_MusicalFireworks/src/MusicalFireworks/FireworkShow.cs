/*
 * Holds a recorded fireworks show, with its duration, zoom mode and timed entries, and converts it
 * to and from the XML string kept in Prefs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace MusicalFireworks
{

	#region FireworkShow

	[System.Serializable]
	public class FireworkShow
	{
		/// <summary>
		/// One launch: a firework database index, a world position, and seconds since recording
		/// began.
		/// </summary>
		[System.Serializable]
		public struct Firework
		{
			public int index;
			public Vector3 position;
			public float time;
		}

		public float Duration;
        public CameraZoomMode ZoomMode;
		public List<Firework> FireworkArray;


		#region XML Serialization
		public static FireworkShow CreateFromXml(string xml)
		{
			XmlSerializer xmlSer = new XmlSerializer(typeof(FireworkShow));
			StringReader sr = new StringReader(xml);
			XmlReaderSettings settings = new XmlReaderSettings();
			// With a null resolver the reader fetches no external resources named in the XML.
			settings.XmlResolver = null;
			return (FireworkShow)xmlSer.Deserialize(XmlReader.Create(sr, settings));
		}
		
		public string SerializeToXml()
		{
			XmlSerializer xmlSer = new XmlSerializer(typeof(FireworkShow));
			StringWriter sr = new StringWriter();
			xmlSer.Serialize(sr, this);
			return sr.ToString();
		}
		#endregion
	}

	#endregion
}
