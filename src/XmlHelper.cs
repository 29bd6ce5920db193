/*
 * Stores update records, each an old version, a new version and a file path, in an XML file under
 * a Temp folder beside the running executable. Every method loads that file fresh under its Data
 * root element, works on the root's child elements, and the writers save it back. The shared
 * static document is set to null at the end, so no data carries over between calls. Records are
 * found by a Name attribute of the form old version + "To" + new version, and their three child
 * values are read by position.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace XMLData
{
    /// <summary>
    /// Plain holder for one record; every property starts null until set.
    /// </summary>
    public class RARFile
    {
        private string _OldVersion;

        public string OldVersion
        {
            get { return _OldVersion; }
            set { _OldVersion = value; }
        }

        private string _NewVersion;

        public string NewVersion
        {
            get { return _NewVersion; }
            set { _NewVersion = value; }
        }

        private string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
    }

    /// <summary>
    /// 務池XML杅擂
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// Built once when the type is first used, from the executable's folder rather than the
        /// working directory, so with the executable in folder D the file is
        /// D\Temp\GarraTixUpdate.xml; Load throws if it is missing.
        /// </summary>
        private static string XMLPath = Path.Combine(GetPath(), "Temp", "GarraTixUpdate.xml");//杅擂暱
        /// <summary>
        /// Shared by all methods, each of which replaces it with a new instance.
        /// </summary>
        private static XmlDataDocument xmld;

        //蕨儂硌隅珆尨湔钡笱豢
        private static string GetPath()
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            string mainPath = process.MainModule.FileName;
            mainPath = System.IO.Path.GetDirectoryName(mainPath);
            return mainPath;
        }

        /// <summary>
        /// 蚚剿杅擂
        /// </summary>
        public static void AddXML(RARFile rar)
        {
            // Appends without checking for an existing Name, so adding the same versions twice
            // leaves two elements with one Name.
            xmld = new XmlDataDocument();
            xmld.Load(XMLPath);
            XmlNode root = xmld.SelectSingleNode("Data");
            XmlElement node1 = xmld.CreateElement("Update");
            // With OldVersion "1.0" and NewVersion "1.1" the Name becomes "1.0To1.1", the key
            // ModifyXML, RemoveXML and GetXMLByName compare against.
            node1.SetAttribute("Name", rar.OldVersion + "To" + rar.NewVersion);
            XmlElement node2 = xmld.CreateElement("OldVersion");
            node2.InnerText = rar.OldVersion;
            XmlElement node3 = xmld.CreateElement("NewVersion");
            node3.InnerText = rar.NewVersion;
            XmlElement node4 = xmld.CreateElement("FilePath");
            node4.InnerText = rar.FilePath;
            // The order OldVersion, NewVersion, FilePath matters because every reader takes
            // children by index 0, 1 and 2.
            node1.AppendChild(node2);
            node1.AppendChild(node3);
            node1.AppendChild(node4);
            root.AppendChild(node1);
            xmld.Save(XMLPath);

            xmld = null;
        }

        /// <summary>
        /// 党蜊杅擂
        /// </summary>
        public static void ModifyXML(RARFile rar, RARFile newrar)
        {
            xmld = new XmlDataDocument();
            xmld.Load(XMLPath);
            XmlNodeList oNodeList = xmld.SelectSingleNode("Data").ChildNodes;
            for (int i = 0; i < oNodeList.Count; i++)
            {
                XmlElement node = (XmlElement)oNodeList.Item(i);
                // The loop does not stop at a match, so every element with the old Name is renamed
                // and rewritten.
                if (node.GetAttribute("Name") == rar.OldVersion + "To" + rar.NewVersion)
                {
                    node.SetAttribute("Name", newrar.OldVersion + "To" + newrar.NewVersion);
                    XmlNodeList nodes1 = node.ChildNodes;

                    // Elements with no children keep only the new Name; any other element is
                    // expected to have the three children in AddXML's order.
                    if (nodes1.Count > 0)
                    {
                        nodes1[0].InnerText = newrar.OldVersion;
                        nodes1[1].InnerText = newrar.NewVersion;
                        nodes1[2].InnerText = newrar.FilePath;
                    }
                }
            }
            xmld.Save(XMLPath);

            xmld = null;
        }

        /// <summary>
        /// 刉壺杅擂
        /// </summary>
        public static void RemoveXML(string Name)
        {
            xmld = new XmlDataDocument();
            xmld.Load(XMLPath);
            XmlNode root = xmld.SelectSingleNode("Data");
            XmlNodeList nodeList = xmld.SelectSingleNode("Data").ChildNodes;
            // Runs backwards because RemoveChild shrinks the live ChildNodes list, and going
            // forward would skip the element after each removal; every element with that Name is
            // removed.
            for (int i = nodeList.Count - 1; i >= 0; i--)
            {
                // The cast throws if Data holds any non-element child such as a comment.
                XmlElement node = (XmlElement)nodeList.Item(i);
                if (node.GetAttribute("Name") == Name)
                {
                    root.RemoveChild(node);
                }
            }
            xmld.Save(XMLPath);

            xmld = null;
        }

        /// <summary>
        /// 瓚腔опXML杅擂
        /// </summary>
        public static RARFile GetXML(string OldVersion)
        {
            xmld = new XmlDataDocument();
            RARFile rar = new RARFile();
            xmld.Load(XMLPath);
            XmlNodeList nodeList = xmld.SelectSingleNode("Data").ChildNodes;
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlElement node = (XmlElement)nodeList.Item(i);
                XmlNodeList nodes1 = node.ChildNodes;
                // Matches on the first child's text rather than the Name attribute; with several
                // matches the last one wins, since later matches overwrite.
                if (nodes1[0].InnerText == OldVersion)
                {
                    rar.OldVersion = nodes1[0].InnerText;
                    rar.NewVersion = nodes1[1].InnerText;
                    rar.FilePath = nodes1[2].InnerText;
                }
            }
            // No save, as nothing was changed; with no match the result is an empty record, not
            // null.
            xmld = null;
            return rar;
        }

        /// <summary>
        /// 瓚腔杅擂
        /// </summary>
        public static List<RARFile> GetAllXML()
        {
            xmld = new XmlDataDocument();
            List<RARFile> rarlist = new List<RARFile>();
            xmld.Load(XMLPath);
            XmlNodeList nodeList = xmld.SelectSingleNode("Data").ChildNodes;
            // One record per child in document order, so an empty Data root gives an empty list.
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlElement node = (XmlElement)nodeList.Item(i);
                XmlNodeList nodes1 = node.ChildNodes;

                RARFile rar = new RARFile();

                rar.OldVersion = nodes1[0].InnerText;
                rar.NewVersion = nodes1[1].InnerText;
                rar.FilePath = nodes1[2].InnerText;
                rarlist.Add(rar);

            }
            xmld = null;
            return rarlist;
        }

        public static RARFile GetXMLByName(string Name)
        {
            RARFile rar = new RARFile();
            xmld = new XmlDataDocument();
            xmld.Load(XMLPath);
            XmlNodeList nodeList = xmld.SelectSingleNode("Data").ChildNodes;
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlElement node = (XmlElement)nodeList.Item(i);
                XmlNodeList nodes1 = node.ChildNodes;
                // Same as GetXML but keyed on Name; with no match the properties of the returned
                // record stay null.
                if (node.GetAttribute("Name") == Name)
                {
                    rar.OldVersion = nodes1[0].InnerText;
                    rar.NewVersion = nodes1[1].InnerText;
                    rar.FilePath = nodes1[2].InnerText;
                }
            }
            xmld = null;
            return rar;
        }
    }
}
