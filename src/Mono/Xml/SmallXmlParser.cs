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
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs, string ps);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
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
					switch (reader.NodeType)
					{
					case XmlNodeType.Element:
						string name = reader.Name;
						bool empty = reader.IsEmptyElement;
						handler.OnStartElement(name, attrs, ps);
						if (empty)
						{
							handler.OnEndElement(name);
						}
						break;
					case XmlNodeType.EndElement:
						handler.OnEndElement(reader.Name);
						break;
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
						handler.OnChars(reader.Value);
						break;
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						handler.OnIgnorableWhitespace(reader.Value);
						break;
					case XmlNodeType.ProcessingInstruction:
					case XmlNodeType.XmlDeclaration:
						handler.OnProcessingInstruction(reader.Name, reader.Value);
						break;
					}
				}
			}
			handler.OnEndParsing(this);
		}
	}
}
