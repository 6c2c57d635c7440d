// Stand-in of the XML parser plug-in the game used (XMLParser, XMLNode), built on System.Xml.
// Paths read "name>index>name>index...", ending in "@attribute" or "_text"; a missing part or
// text that is not XML gives null values and empty lists, never an exception.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		try { return new XMLNode(XDocument.Parse(content ?? "")); }
		catch (XmlException) { return new XMLNode(new XDocument()); }
	}
}

public class XMLNodeList : List<XMLNode> { }

public class XMLNode
{
	readonly XContainer container;

	public XMLNode(XContainer container) { this.container = container; }

	object Resolve(string path)
	{
		object current = this;
		foreach (string part in path.Split('>'))
		{
			XMLNode node = current as XMLNode;
			XElement element = node?.container as XElement;
			if (node != null && part.StartsWith("@")) current = element?.Attribute(part.Substring(1))?.Value;
			else if (node != null && part == "_text") current = element == null ? null : string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value));
			else if (node != null)
			{
				XMLNodeList list = new XMLNodeList();
				list.AddRange(node.container.Elements(part).Select(e => new XMLNode(e)));
				current = list;
			}
			else if (current is XMLNodeList nodes && int.TryParse(part, out int index) && index >= 0 && index < nodes.Count) current = nodes[index];
			else return null;
			if (current == null) return null;
		}
		return current;
	}

	public string GetValue(string path) { return Resolve(path) as string; }

	public XMLNodeList GetNodeList(string path) { return Resolve(path) as XMLNodeList ?? new XMLNodeList(); }
}
