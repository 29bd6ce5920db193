using System.Xml;

namespace XMLData
{
    /// <summary>
    /// The document XmlHelper loads, edits and saves; XmlDocument does all of that work.
    /// </summary>
    public class XmlDataDocumentUser : XmlDocument
    {
    }
}
