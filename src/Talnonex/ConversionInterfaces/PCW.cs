using System;
using System.Collections.Generic;
using Talnonex.ConversionInterfaces.DataTypes;
using Talnonex.WorkerLibrary;

namespace Talnonex.ConversionInterfaces
{
    public class PCW
    {
        /// <summary>
        /// Reads a log report into the log, one record a line, fields separated by '|':
        /// an item, "Kind|Name|SupposedToSave|Saved[|FullPath[|Destination[|Filter]]]" with Kind an
        /// ItemTypes name and 1 or 0 for the flags, or a message of the item before it,
        /// "ErrorMessage|Text" or "WarningMessage|Text". Blank lines are passed over.
        /// </summary>
        public static void CreateReportResultTableFromString(string report, LogReport log, int typeOfConversion, ref List<string> cache, bool append)
        {
            foreach (string line in report.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Split('|');
                MessageTypes messageType;
                if (Enum.TryParse(fields[0], out messageType))
                {
                    log.AddMessage(messageType, fields[1]);
                    continue;
                }
                Array.Resize(ref fields, 7);
                log.AddItem((ItemTypes)Enum.Parse(typeof(ItemTypes), fields[0]), fields[1], fields[2] == "1", fields[3] == "1", fields[4], fields[5], fields[6]);
            }
        }
    }
}
