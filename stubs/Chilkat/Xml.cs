// Stand-in for Chilkat.Xml (Chilkat .NET library, not served by any registry): a small element tree on System.Xml, only the members BraneTor calls.
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace Chilkat
{
    public class Xml
    {
        private XmlDocument document;

        public Xml()
        {
            document = NewDocument(true);
            document.AppendChild(document.CreateElement("unnamed"));
        }

        private XmlElement Root => document.DocumentElement;

        public string Tag
        {
            get { return Root.Name; }
            set
            {
                XmlElement renamed = document.CreateElement(value);
                foreach (XmlAttribute attribute in Root.Attributes.Cast<XmlAttribute>().ToList())
                {
                    renamed.Attributes.Append((XmlAttribute)attribute.CloneNode(true));
                }
                while (Root.HasChildNodes)
                {
                    renamed.AppendChild(Root.FirstChild);
                }
                document.ReplaceChild(renamed, Root);
            }
        }

        public bool AddAttribute(string name, string value)
        {
            Root.SetAttribute(name, value);
            return true;
        }

        /// <summary>Sets an attribute on the element at tagPath ("a|b|c", below this element).</summary>
        public bool UpdateAttrAt(string tagPath, bool autoCreate, string attrName, string attrValue)
        {
            XmlElement element = Find(tagPath, autoCreate);
            element?.SetAttribute(attrName, attrValue);
            return element != null;
        }

        /// <summary>Sets the text of the element at tagPath, creating the path when missing.</summary>
        public void UpdateChildContent(string tagPath, string value)
        {
            Find(tagPath, true).InnerText = value ?? string.Empty;
        }

        public string GetXml() => document.OuterXml;

        public bool GetXmlSb(StringBuilder sb)
        {
            sb.Text.Clear().Append(GetXml());
            return true;
        }

        public bool LoadXmlFile2(string path, bool autoTrimWs)
        {
            try
            {
                XmlDocument loaded = NewDocument(!autoTrimWs);
                loaded.Load(path);
                document = loaded;
                return true;
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        private XmlElement Find(string tagPath, bool autoCreate)
        {
            XmlElement element = Root;
            foreach (string tag in tagPath.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlElement child = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == tag);
                if (child == null)
                {
                    if (!autoCreate)
                    {
                        return null;
                    }
                    child = (XmlElement)element.AppendChild(document.CreateElement(tag));
                }
                element = child;
            }
            return element;
        }

        private static XmlDocument NewDocument(bool preserveWhitespace) => new XmlDocument { PreserveWhitespace = preserveWhitespace, XmlResolver = null };
    }
}
