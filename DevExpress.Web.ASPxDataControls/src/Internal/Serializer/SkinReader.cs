/*
 * Reads skins made of optional registration lines followed by a series of top-level XML elements.
 * The constructor feeds the leading lines that match the register pattern to the prefix
 * registrator and records the stream offset where the XML begins. FindNextElement reads one
 * element's outer XML and loads it as a document whose root becomes the current element. It then
 * restarts the XML reader just past that element, at the offset in the skin's text where the reader
 * found the content after it (the outer XML may be shorter or longer than what was read). Moving
 * into child elements keeps the parents on a stack, and names of the form prefix:Name are resolved
 * to types through the registrator.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Text;

namespace DevExpress.Web.ASPxDataControls.Internal.Serializer {
	public class SkinReader {
		XmlDocument doc;
		XmlNode objectElement;
		XmlTextReader reader;
		Stream stream;
		StreamReader tagPrefixReader;
		Stack elements = new Stack();
		TagPrefixRegistrator prefixRegistrator;
		/// <summary>
		/// Offset in the stream where the next unread element starts. It advances past the bytes of
		/// each registration line and its line break, then past the bytes of each element read and
		/// of what follows it up to the next content.
		/// </summary>
		long streamPosition = 0;
		/// <summary>
		/// The skin as text, the byte length of its encoding's preamble, and the character index in
		/// the text where the current reader starts (streamPosition in characters).
		/// </summary>
		string text;
		long preambleLength;
		int textPosition = 0;
		public SkinReader(Stream stream) {
			this.stream = stream;
			this.stream.Position = 0;
			tagPrefixReader = new StreamReader(stream, Encoding.UTF8);
			prefixRegistrator = new TagPrefixRegistrator();
			InitTagPrefixRegistrator();
			reader = new XmlTextReader(stream, XmlNodeType.Element, null);
			doc = new XmlDocument();			
		}
		public string ObjectElementName {
			get {
				return objectElement.LocalName;
			}
		}
		public static bool LineIsTagPrefixRegister(string line) {
			// Spaces may follow the angle bracket and the percent sign, and at least one space
			// must come before Register.
			System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"< *% *@ +Register");
			return rx.IsMatch(line);			
		}
		public bool FindElement(string elementName, string elementIdName, string elementIdValue) {
			string element, idValue = "";
			// Scans forward from the current offset, so elements already passed are not revisited,
			// and an empty name from FindNextElement ends the scan. With an empty id name, any
			// element with the right name matches.
			while((element = FindNextElement(ref idValue, elementIdName)) != "") {
				if(element == elementName) {
					if(elementIdName == "")
						return true;
					if(idValue == elementIdValue)
						return true;
				}
				idValue = "";
			}
			return false;
		}		
		public string FindNextElement(ref string idValue, string idName) {
			string elementXml = GetElementXml();
			if(elementXml == "")
				return "";
			this.LoadXmlDocument(elementXml);
			XmlAttribute idAttr = this.GetAttribute(idName);
			if(idAttr != null)
				idValue = idAttr.Value;
			// For example, with 40 bytes of registration lines and a first element written in 120
			// bytes, followed by a line break and a tab, the next reader starts at offset 162.
			ResetReader(GetElementEndOffset());
			return this.ObjectElementName;
		}
		public bool IsAttributePropertyFound(string propertyName) {
			if(objectElement.Attributes[propertyName] != null)
				return true;
			return false;
		}
		public string GetAttributePropertyValue(string propertyName) {
			XmlAttribute attr = objectElement.Attributes[propertyName];
			return attr.Value;
		}
		public bool BeginElementPropertyRestore(string propertyName) {
			// Only the first child with a matching name is entered, and the previous element is
			// pushed so that EndElementPropertyRestore can return to it.
			foreach (XmlNode node in GetChildNodes()) {
				if (node.Name == propertyName) {
					elements.Push(objectElement);
					objectElement = node;
					return true;
				}
			}
			return false;
		}
		public void EndElementPropertyRestore() {
			if (elements.Count > 0)
				objectElement = elements.Pop() as XmlNode;
		}
		public string GetElementValue() {
			return objectElement.InnerText;
		}
		public XmlNodeList GetChildNodes() {
			return objectElement.ChildNodes;
		}
		public void SelectChildNode(int index) {
			elements.Push(objectElement);
			objectElement = objectElement.ChildNodes[index];
		}
		public void UnSelectChildNode() {
			// Unlike EndElementPropertyRestore, this pops without checking the stack, so every
			// call must pair with an earlier SelectChildNode.
			objectElement = elements.Pop() as XmlNode;
		}
		public Type GetTypeByElementName(string elementName) {
			// For "pfx:Name", the assembly is found by "pfx" and the type name becomes the
			// prefix's namespace plus ".Name". Without a colon, the whole name is used both as the
			// prefix to look up and as the type name.
			string[] tagStrings = elementName.Split(':');
			System.Reflection.Assembly asm = prefixRegistrator.GetAssemblyByTagPrefix(tagStrings[0]);
			if(asm == null)
				return null;
			return asm.GetType(GetFullTypeNameByElementName(elementName));
		}
		public string GetFullTypeNameByElementName(string elementName) {
			string[] tagStrings = elementName.Split(':');
			if(tagStrings.Length == 1)
				return elementName;
			string nameSpace = GetNameSpaceByElementName(tagStrings[0]);
			return nameSpace + "." + tagStrings[1];
		}
		public string GetNameSpaceByElementName(string elementName) {
			string[] tagStrings = elementName.Split(':');
			return prefixRegistrator.GetNamespaceByTagPrefix(tagStrings[0]);
		}
		protected XmlTextReader Reader {
			get { return reader; }
		}
		void ResetReader(long offset) {
			RestoreStreamPosition();
			streamPosition += offset;
			SetStreamPosition(streamPosition);
			reader = new XmlTextReader(stream, XmlNodeType.Element, null);			
		}
		/// <summary>
		/// Bytes from the current offset to the next content after the element just read, or to the
		/// end of the skin: the reader's line and column of that content are counted in the text.
		/// </summary>
		long GetElementEndOffset() {
			int end = text.Length;
			if(reader.MoveToContent() != XmlNodeType.None) {
				end = textPosition;
				for(int line = 1; line < reader.LineNumber; line++)
					ReadTextLine(text, ref end);
				// An element's column is that of its name, one past the angle bracket.
				end += reader.LinePosition - (reader.NodeType == XmlNodeType.Element ? 2 : 1);
			}
			textPosition = end;
			return preambleLength + tagPrefixReader.CurrentEncoding.GetByteCount(text.Substring(0, end)) - streamPosition;
		}
		string GetElementXml() {
			while (this.reader.Read()) {
				if (this.reader.NodeType == XmlNodeType.Element) {
					return this.reader.ReadOuterXml();
				}
			}
			return "";
		}
		void LoadXmlDocument(string xml) {			
			doc.LoadXml(xml);
			this.objectElement = doc.DocumentElement;			
		}
		XmlAttribute GetAttribute(string attributeName) { 
			return this.objectElement.Attributes[attributeName];
		}
		void InitTagPrefixRegistrator() {
			tagPrefixReader.BaseStream.Position = 0;
			text = tagPrefixReader.ReadToEnd();
			tagPrefixReader.BaseStream.Position = 0;
			Encoding encoding = tagPrefixReader.CurrentEncoding;
			preambleLength = stream.Length - encoding.GetByteCount(text);
			int charPosition = 0;
			string line = ReadTextLine(text, ref charPosition);
			while(line != null && LineIsTagPrefixRegister(line)) {
				prefixRegistrator.AddAssemblyFromString(line);
				streamPosition = preambleLength + encoding.GetByteCount(text.Substring(0, charPosition));
				textPosition = charPosition;
				line = ReadTextLine(text, ref charPosition);				
			}
			RestoreStreamPosition();
		}
		static string ReadTextLine(string text, ref int position) {
			if(position >= text.Length)
				return null;
			int start = position;
			while(position < text.Length && text[position] != '\r' && text[position] != '\n')
				position++;
			string line = text.Substring(start, position - start);
			if(position < text.Length && text[position] == '\r')
				position++;
			if(position < text.Length && text[position] == '\n')
				position++;
			return line;
		}
		void RestoreStreamPosition() {
			SetStreamPosition(this.streamPosition);
		}
		void SetStreamPosition(long streamPosition) {
			tagPrefixReader.BaseStream.Position = streamPosition;
		}
	}
}
