// A small replacement for the XML parser the scripts use, written from their calls; it hands on
// to System.Xml.Linq. A path names an element, then an index among the elements of that name, and
// so on, and may end with @attribute: "ROOT>0>table>3>@id".
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
    // Gives the document node; its "ROOT>0" is the root element ROOT.
    public XMLNode Parse(string content)
    {
        return new XMLNode(XDocument.Parse(content.TrimStart('\uFEFF', ' ', '\t', '\r', '\n')));
    }
}

public class XMLNode
{
    XContainer mContainer;

    internal XMLNode(XContainer container)
    {
        mContainer = container;
    }

    // The elements the path names, or null when an index on the way is missing.
    public XMLNodeList GetNodeList(string path)
    {
        return Walk(path) as XMLNodeList;
    }

    // An attribute's text for a path ending in @name (null when absent); otherwise the node or
    // node list the path names.
    public object GetValue(string path)
    {
        return Walk(path);
    }

    object Walk(string path)
    {
        string[] parts = path.Split('>');
        XContainer current = mContainer;
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i];
            if (part.StartsWith("@"))
            {
                XElement element = current as XElement;
                XAttribute attribute = element != null ? element.Attribute(part.Substring(1)) : null;
                return attribute != null ? attribute.Value : null;
            }
            List<XElement> elements = current.Elements(part).ToList();
            if (i == parts.Length - 1)
            {
                return new XMLNodeList(elements.Select(e => new XMLNode(e)).ToList());
            }
            i++;
            int index;
            if (!int.TryParse(parts[i], out index) || index < 0 || index >= elements.Count)
            {
                return null;
            }
            current = elements[index];
        }
        return new XMLNode(current);
    }
}

public class XMLNodeList
{
    List<XMLNode> mNodes;

    internal XMLNodeList(List<XMLNode> nodes)
    {
        mNodes = nodes;
    }

    public int Count
    {
        get { return mNodes.Count; }
    }
}
