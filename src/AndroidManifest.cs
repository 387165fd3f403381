using System.Xml;

namespace Evvavo.OpenXR
{
    /// <summary>
    /// An AndroidManifest.xml loaded from its file, edited in place and saved back to the same file.
    /// </summary>
    public class AndroidManifest : XmlDocument
    {
        private const string AndroidXmlNamespace = "http://schemas.android.com/apk/res/android";

        private readonly string _path;
        private readonly XmlNamespaceManager _namespaces;

        public AndroidManifest(string path)
        {
            _path = path;
            Load(path);
            _namespaces = new XmlNamespaceManager(NameTable);
            _namespaces.AddNamespace("android", AndroidXmlNamespace);
        }

        public XmlElement ApplicationElement => (XmlElement) SelectSingleNode("/manifest/application");

        /// <summary>
        /// The intent filter of the launcher activity, the one with the MAIN action.
        /// </summary>
        public XmlElement ActivityIntentFilterElement => (XmlElement) SelectSingleNode(
            "/manifest/application/activity/intent-filter[action/@android:name='android.intent.action.MAIN']", _namespaces);

        public XmlAttribute CreateAndroidAttribute(string name, string value)
        {
            XmlAttribute attribute = CreateAttribute("android", name, AndroidXmlNamespace);
            attribute.Value = value;
            return attribute;
        }

        /// <summary>
        /// Leaves the parent with a child element tag whose android attribute has that value,
        /// creating it only when there is none; the other children stay.
        /// </summary>
        public void UpdateOrCreateAttribute(XmlElement parent, string tag, string attributeName, string value)
        {
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child is XmlElement element && element.Name == tag && element.GetAttribute(attributeName, AndroidXmlNamespace) == value)
                {
                    return;
                }
            }

            XmlElement created = CreateElement(tag);
            created.Attributes.Append(CreateAndroidAttribute(attributeName, value));
            parent.AppendChild(created);
        }

        public void Save()
        {
            Save(_path);
        }
    }
}
