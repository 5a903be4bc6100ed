using System.IO;
using System.Xml;

namespace Mono.Xml
{
	/// <summary>
	/// Reads one data table and reports its elements to a content handler. The table name given
	/// to the constructor goes to every OnStartElement call, where it picks the table the row
	/// belongs to. The XML itself is read by System.Xml.
	/// </summary>
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs, string ps);
		}

		/// <summary>
		/// The attributes of the element being reported. GetValue gives null for an attribute
		/// that the element does not have.
		/// </summary>
		public interface IAttrList
		{
			int Length { get; }
			string GetValue(string name);
		}

		/// <summary>
		/// Answers from the reader while it stands on the element, so it is valid only during
		/// the OnStartElement call.
		/// </summary>
		private class AttrList : IAttrList
		{
			public XmlReader reader;

			public int Length
			{
				get { return reader.AttributeCount; }
			}

			public string GetValue(string name)
			{
				return reader.GetAttribute(name);
			}
		}

		private string ps;

		public SmallXmlParser(string ps)
		{
			this.ps = ps;
		}

		public void Parse(string text, IContentHandler handler)
		{
			handler.OnStartParsing(this);
			using (XmlReader reader = XmlReader.Create(new StringReader(text)))
			{
				AttrList attrs = new AttrList();
				attrs.reader = reader;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						handler.OnStartElement(reader.Name, attrs, ps);
					}
				}
			}
		}
	}
}
