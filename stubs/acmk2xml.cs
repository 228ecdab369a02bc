// Stand-in for the CAD system's item listing: not the real system. It lists the item files of a
// storage folder (see StorageAreas.cs) as the ArrayOfDataItem XML.
using System.IO;
using System.Xml;
using Mono.Unix;
using Talnonex.AccuMarkUtils;

namespace Talnonex.Workers
{
    public enum assm_ConvertReturnValue
    {
        ACMK_OK,
        ACMK_AREA_NOT_FOUND,
    }

    public class acmk2xml
    {
        /// <summary>
        /// Writes the items of the file type in the area to xmlFile: name, size, type, modified
        /// and created times with their users. The stand-in keeps no history, so the previous
        /// modification is the creation.
        /// </summary>
        public static int EnumerateItemsOfType(int fileType, string SD, string SA, string xmlFile, object options)
        {
            string folder = StorageAreas.AreaFolder(SD, SA);
            if (folder == null || !Directory.Exists(folder))
                return (int)assm_ConvertReturnValue.ACMK_AREA_NOT_FOUND;
            using (XmlWriter writer = XmlWriter.Create(xmlFile, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("ArrayOfDataItem");
                foreach (string file in Directory.GetFiles(folder, "*." + fileType))
                {
                    FileInfo info = new FileInfo(file);
                    string user = new UnixFileInfo(file).OwnerUser.UserName;
                    string created = XmlConvert.ToString(info.CreationTimeUtc, XmlDateTimeSerializationMode.Utc);
                    writer.WriteStartElement("DataItem");
                    writer.WriteElementString("name", Path.GetFileNameWithoutExtension(file));
                    writer.WriteElementString("size", info.Length.ToString());
                    writer.WriteElementString("type", fileType.ToString());
                    writer.WriteElementString("modified", XmlConvert.ToString(info.LastWriteTimeUtc, XmlDateTimeSerializationMode.Utc));
                    writer.WriteElementString("modifieduser", user);
                    writer.WriteElementString("created", created);
                    writer.WriteElementString("createduser", user);
                    writer.WriteElementString("previousmodified", created);
                    writer.WriteElementString("previousmodifieduser", user);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return (int)assm_ConvertReturnValue.ACMK_OK;
        }
    }
}
