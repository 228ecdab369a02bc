using System.Xml.Serialization;

namespace Talnonex.Workers
{
    /// <summary>
    /// The items of a storage area, as acmk2xml writes them; DataItem is null when there are none.
    /// </summary>
    [XmlRoot("ArrayOfDataItem")]
    public class ArrayOfDataItem
    {
        [XmlElement("DataItem")]
        public ArrayOfDataItemDataItem[] DataItem;
    }

    public class ArrayOfDataItemDataItem
    {
        public string name;
        public string size;
        public string type;
        public string modified;
        public string modifieduser;
        public string created;
        public string createduser;
        public string previousmodified;
        public string previousmodifieduser;
    }
}
