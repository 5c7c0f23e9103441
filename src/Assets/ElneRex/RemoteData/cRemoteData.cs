using System;
using System.Globalization;
using System.Xml;

namespace ElneRex.RemoteData
{
	// One data set: an XML document named by its crc name (the file name without .xml). Values are child elements: <key>value</key>.
	public class cRemoteData
	{
		public static event Action<cRemoteData,string> OnRemoteDataProcessed;

		private string m_Name;
		private XmlDocument m_Xml;

		public cRemoteData( string name, XmlDocument xml )
		{
			m_Name = name;
			m_Xml = xml;
		}

		public string GetName()
		{
			return m_Name;
		}

		internal void RaiseProcessed()
		{
			if( OnRemoteDataProcessed != null )
				OnRemoteDataProcessed( this, m_Name );
		}

		// The first element with that name in parent (the whole document when parent is null).
		public XmlNode GetNodeFromXML( string name, XmlNode parent )
		{
			XmlNode root = parent != null ? parent : m_Xml;
			return root.SelectSingleNode( "descendant-or-self::" + name );
		}

		public string GetStringFromXml( string key, XmlNode node, string defaultValue )
		{
			XmlElement element = node != null ? node[key] : null;
			return element != null ? element.InnerText.Trim() : defaultValue;
		}

		public int GetIntFromXml( string key, XmlNode node, int defaultValue )
		{
			int value;
			return int.TryParse( GetStringFromXml( key, node, null ), NumberStyles.Integer, CultureInfo.InvariantCulture, out value ) ? value : defaultValue;
		}

		public float GetFloatFromXml( string key, XmlNode node, float defaultValue )
		{
			float value;
			return float.TryParse( GetStringFromXml( key, node, null ), NumberStyles.Float, CultureInfo.InvariantCulture, out value ) ? value : defaultValue;
		}
	}
}
