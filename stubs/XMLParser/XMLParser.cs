// Stands in for the outside XMLParser/XMLNode script (the UnityScript XML parser the game ships); the parsing is handed to System.Xml.
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

// Parse returns a root node whose children are the top-level elements of the text (a resource file may hold
// several, e.g. achievements.xml has <achievements>, <missions> and <challenges>), so a path starts with
// "elementName>0>...".
public class XMLParser
{
	public virtual XMLNode Parse(string content)
	{
		XElement root = new XElement("root");
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.ConformanceLevel = ConformanceLevel.Fragment;
		settings.IgnoreComments = true;
		settings.IgnoreProcessingInstructions = true;
		settings.IgnoreWhitespace = true;
		settings.DtdProcessing = DtdProcessing.Ignore;
		using (XmlReader reader = XmlReader.Create(new StringReader(content.TrimStart('\uFEFF')), settings))
		{
			reader.Read();
			while (!reader.EOF)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					root.Add(XNode.ReadFrom(reader));
				}
				else
				{
					reader.Read();
				}
			}
		}
		return new XMLNode(root);
	}
}

// A path is "name>index>name>index>...>@attribute" or "...>_text" (the element's own text, "" when it has none).
// Any path that leads nowhere (unknown element, index past the end, missing attribute) gives null.
public class XMLNode
{
	private readonly XElement element;

	public XMLNode(XElement element)
	{
		this.element = element;
	}

	public virtual string GetValue(string path)
	{
		string[] bits = path.Split('>');
		XElement current = element;
		for (int i = 0; i < bits.Length; i++)
		{
			string bit = bits[i];
			bool last = i == bits.Length - 1;
			if (bit.StartsWith("@"))
			{
				XAttribute attribute = current.Attribute(bit.Substring(1));
				return last && attribute != null ? attribute.Value : null;
			}
			if (bit == "_text")
			{
				return last ? string.Concat(current.Nodes().OfType<XText>().Select(t => t.Value)) : null;
			}
			int index;
			if (last || !int.TryParse(bits[i + 1], out index))
			{
				return null;
			}
			current = current.Elements(bit).ElementAtOrDefault(index);
			if (current == null)
			{
				return null;
			}
			i++;
		}
		return null;
	}
}
