using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Talnonex.ConversionInterfaces.DataTypes;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.WorkerLibrary
{
    public class LogMessage
    {
        public MessageTypes Type;
        public string Text;
    }

    public class LogItem
    {
        public ItemTypes ItemType;
        public string Name;
        public bool SupposedToSave;
        public bool Saved;
        public string FullPath;
        public string Destination;
        public string Filter;
        public List<LogMessage> Messages = new List<LogMessage>();
        public int Errors;
        public int Warnings;
        public Status Status;
    }

    /// <summary>
    /// The items of a conversion log and their messages.
    /// </summary>
    public class LogReport
    {
        public LogReport(ExportOperationTypes operationType)
        {
            OperationType = operationType;
            Items = new List<LogItem>();
        }

        public ExportOperationTypes OperationType { get; private set; }

        public List<LogItem> Items { get; private set; }

        public void AddItem(ItemTypes itemType, string name, bool supposedToSave, bool saved, string fullPath, string destination, string filter)
        {
            Items.Add(new LogItem { ItemType = itemType, Name = name, SupposedToSave = supposedToSave, Saved = saved, FullPath = fullPath, Destination = destination, Filter = filter });
        }

        /// <summary>
        /// Adds a message to the last item.
        /// </summary>
        public void AddMessage(MessageTypes type, string text)
        {
            Items.Last().Messages.Add(new LogMessage { Type = type, Text = text });
        }

        /// <summary>
        /// Counts each item's errors and warnings and sets its status: an error, or an item to be
        /// saved that was not, is Error; else a warning is Warning.
        /// </summary>
        public void Refresh()
        {
            foreach (LogItem item in Items)
            {
                item.Errors = item.Messages.Count(m => m.Type == MessageTypes.ErrorMessage);
                item.Warnings = item.Messages.Count(m => m.Type == MessageTypes.WarningMessage);
                item.Status = item.Errors > 0 || (item.SupposedToSave && !item.Saved) ? Status.Error : item.Warnings > 0 ? Status.Warning : Status.Ok;
            }
        }
    }

    /// <summary>
    /// The log as the worker reads it.
    /// </summary>
    public class _NETLogReport
    {
        public _NETLogReport(LogReport report)
        {
            Report = report;
        }

        public LogReport Report { get; private set; }
    }

    /// <summary>
    /// A log in memory, as the host hands it over: itemCount records of _NET_LogItem from
    /// logItems on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _NET_LogReport
    {
        public IntPtr logItems;
        public int itemCount;
    }

    /// <summary>
    /// A record of a log in memory: an item, or with itemType FromBackLogMessage a message of
    /// the item before it. The texts are pointers to Unicode strings (or zero).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _NET_LogItem
    {
        public int itemType;
        public int messageType;
        public int supposedToSave;
        public int saved;
        public IntPtr text;
        public IntPtr fullPath;
        public IntPtr destination;
        public IntPtr filter;
    }

    public static class Worker
    {
        public static LogReport Initialize(ExportOperationTypes operationType)
        {
            return new LogReport(operationType);
        }

        /// <summary>
        /// Adds the log's items to the result table at the level given, under parentID, each
        /// followed by its messages one level deeper.
        /// </summary>
        public static void GetLogData(_NETLogReport log, DataTable table, string filterText, int parentID, object parentNode, bool showMessages, int level, ConvertDirection direction)
        {
            foreach (LogItem item in log.Report.Items)
            {
                int id = AddRow(table, item.Name, item.ItemType, item.Status, item.SupposedToSave, item.Saved, item.Errors, item.Warnings, level, parentID, item, direction);
                foreach (LogMessage message in item.Messages)
                {
                    bool error = message.Type == MessageTypes.ErrorMessage;
                    AddRow(table, message.Text, ItemTypes.FromBackLogMessage, error ? Status.Error : Status.Warning, false, false, error ? 1 : 0, error ? 0 : 1, level + 1, id, item, direction);
                }
            }
        }

        /// <summary>
        /// Reads the host's log records from memory and adds them as GetLogData does.
        /// </summary>
        public static void GetLogImportData(IntPtr logItems, int itemCount, DataTable table, string filterText, int parentID, object parentNode, bool showMessages, int level)
        {
            LogReport report = new LogReport(default(ExportOperationTypes));
            for (int i = 0; i < itemCount; i++)
            {
                _NET_LogItem record = (_NET_LogItem)Marshal.PtrToStructure(logItems + i * Marshal.SizeOf(typeof(_NET_LogItem)), typeof(_NET_LogItem));
                if (record.itemType == (int)ItemTypes.FromBackLogMessage)
                    report.AddMessage((MessageTypes)record.messageType, Marshal.PtrToStringUni(record.text));
                else
                    report.AddItem((ItemTypes)record.itemType, Marshal.PtrToStringUni(record.text), record.supposedToSave != 0, record.saved != 0,
                                   Marshal.PtrToStringUni(record.fullPath), Marshal.PtrToStringUni(record.destination), Marshal.PtrToStringUni(record.filter));
            }
            report.Refresh();
            GetLogData(new _NETLogReport(report), table, filterText, parentID, parentNode, showMessages, level, ConvertDirection.cdImport);
        }

        private static int AddRow(DataTable table, string text, ItemTypes itemType, Status status, bool supposedToSave, bool saved, int errors, int warnings, int level, int parentID, LogItem item, ConvertDirection direction)
        {
            DataRow row = table.NewRow();
            int id = table.Rows.Count + 1;
            row["Root"] = text;
            row["result"] = status.ToString();
            row["Saved"] = supposedToSave ? (saved ? Properties.Resource.SavedOk : Properties.Resource.SavedNo) : string.Empty;
            row["errors"] = errors;
            row["warnings"] = warnings;
            row["Level"] = level;
            row["fileWithoutExtension"] = item.Name;
            row["filterText"] = item.Filter ?? string.Empty;
            row["fullPath"] = item.FullPath ?? string.Empty;
            row["Destination"] = item.Destination ?? string.Empty;
            row["message"] = itemType == ItemTypes.FromBackLogMessage ? text : string.Empty;
            row["ParentID"] = parentID;
            row["ID"] = id;
            row["ItemType"] = (int)itemType;
            row["Status"] = (int)status;
            row["imageIndex"] = GUILibrary.AMUtils.GetImageIndex(itemType, status);
            row["ConvertDirection"] = direction;
            row["SupposedToSave"] = supposedToSave;
            table.Rows.Add(row);
            return id;
        }
    }
}
