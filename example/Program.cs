// Plays the part of the host program that loads the library: one command per job (README.md).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnonex.ConversionInterfaces;
using Talnonex.ConversionInterfaces.DataTypes;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.GUILibrary;
using Talnonex.Windows.Forms;
using Talnonex.WorkerLibrary;

namespace ExampleHost
{
    /// <summary>
    /// Dispatches on the first argument. Every recognised command ends by printing the registry
    /// tree under HKEY_CURRENT_USER\Software\Talnonex and returning 0. Unknown input prints the
    /// usage and returns 2.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The host's import plugins.
        /// </summary>
        public static ImportPluginBase[] Plugins = { new DxfImportPlugin(), new AamaImportPlugin() };

        [STAThread]
        public static int Main(string[] args)
        {
            IGUI_Library library = new GUI_Library();
            // With no arguments the switch sees an empty string and falls to the usage message.
            // Further arguments are read by position, for example "set KEY NAME VALUE" uses
            // args[1] to args[3].
            switch (args.Length == 0 ? string.Empty : args[0])
            {
                case "export-options":
                    Show(new OptionsForm(ConvertDirection.Export, null));
                    break;
                case "import-options":
                    Show(new OptionsForm(ConvertDirection.Import, Plugins));
                    break;
                case "export-page":
                    // Enum.Parse matches the page name against the OptionPage member names
                    // case-sensitively and throws ArgumentException for a name it does not know.
                    Show(new OptionsForm(ConvertDirection.Export, (OptionPage)Enum.Parse(typeof(OptionPage), args[1])));
                    break;
                case "control":
                    // Opens only the first plugin's page, the DXF one, through the OptionsForm
                    // constructor that takes a single control.
                    Show(new OptionsForm(Plugins[0].GetGUIOptions()));
                    break;
                case "open-dialog":
                    using (AMFileOpenDialog dialog = new AMFileOpenDialog())
                    {
                        Console.WriteLine("{0}: device {1}, area {2}, item {3}", dialog.ShowDialog(), dialog.StorageDevice, dialog.StorageArea, dialog.ItemName);
                    }
                    break;
                case "log-report":
                    library.DisplayLogFromString(File.ReadAllText(args[1]), int.Parse(args[2]));
                    break;
                case "log-import":
                    IntPtr log = BuildLog(File.ReadAllText(args[1]));
                    library.DisplayLog(log);
                    break;
                case "log-table":
                    // The pointer from BuildLog is read back into a managed _NET_LogReport. Its
                    // item pointer and count then go with an empty result table to
                    // GetLogImportData, and the table is shown in ShowDCULog.
                    _NET_LogReport items = (_NET_LogReport)Marshal.PtrToStructure(BuildLog(File.ReadAllText(args[1])), typeof(_NET_LogReport));
                    DataTable table = DataTypes.CreateResultTable();
                    Worker.GetLogImportData(items.logItems, items.itemCount, table, string.Empty, 0, null, false, 0);
                    using (ShowDCULog form = new ShowDCULog(table))
                    {
                        form.ShowDialog();
                    }
                    break;
                case "export-type":
                    Console.WriteLine(library.DisplayOptionsForExportType(int.Parse(args[1])));
                    break;
                case "converter-options":
                    Console.WriteLine(library.DisplayOptionsForConverter(args[1]));
                    break;
                case "init-registry":
                    library.InitOptionsRegistry();
                    break;
                case "send":
                    library.SendExportedFilesToRemoteClients(args[1], args[2]);
                    break;
                case "set":
                    // CreateSubKey opens the key under HKEY_CURRENT_USER or creates it if it is
                    // missing. The value is always stored as a string.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(args[1]))
                    {
                        key.SetValue(args[2], args[3]);
                    }
                    break;
                default:
                    Console.WriteLine("usage: ExampleHost.exe export-options | import-options | export-page PAGE | control | open-dialog"
                                      + " | log-report FILE TYPE | log-import FILE | log-table FILE | export-type N | converter-options NAME"
                                      + " | init-registry | send FILES SUBJECT | set KEY NAME VALUE");
                    return 2;
            }
            PrintRegistry(Registry.CurrentUser, @"Software\Talnonex");
            return 0;
        }

        private static void Show(OptionsForm form)
        {
            // Every RefreshMenuState notification is echoed with its status. The form is disposed
            // after ShowDialog returns, and its dialog result is printed.
            form.RefreshMenuState += status => Console.WriteLine("RefreshMenuState({0})", status);
            using (form)
            {
                Console.WriteLine(form.ShowDialog());
            }
        }

        /// <summary>
        /// Puts a log report (the format of DisplayLogFromString) into memory as the host hands its
        /// logs over: a _NET_LogReport pointing to its _NET_LogItem records.
        /// </summary>
        public static IntPtr BuildLog(string report)
        {
            // The report text is parsed into the LogItem and LogMessage objects of a fresh
            // LogReport, and these are then flattened into records.
            LogReport log = Worker.Initialize(default(ExportOperationTypes));
            List<string> cache = new List<string>();
            PCW.CreateReportResultTableFromString(report, log, 0, ref cache, false);
            List<_NET_LogItem> records = new List<_NET_LogItem>();
            foreach (LogItem item in log.Items)
            {
                // Booleans become 1 or 0, and every string is copied into its own unmanaged
                // Unicode block whose pointer the record holds.
                records.Add(new _NET_LogItem { itemType = (int)item.ItemType, supposedToSave = item.SupposedToSave ? 1 : 0, saved = item.Saved ? 1 : 0,
                                               text = Marshal.StringToHGlobalUni(item.Name), fullPath = Marshal.StringToHGlobalUni(item.FullPath),
                                               destination = Marshal.StringToHGlobalUni(item.Destination), filter = Marshal.StringToHGlobalUni(item.Filter) });
                // Each item record is followed directly by one FromBackLogMessage record per
                // message. For example, two items with 1 and 0 messages give 3 records: item,
                // message, item.
                foreach (LogMessage message in item.Messages)
                    records.Add(new _NET_LogItem { itemType = (int)ItemTypes.FromBackLogMessage, messageType = (int)message.Type, text = Marshal.StringToHGlobalUni(message.Text) });
            }
            int size = Marshal.SizeOf(typeof(_NET_LogItem));
            // One contiguous block holds all the records, so record i starts i * size bytes after
            // logItems.
            _NET_LogReport logReport = new _NET_LogReport { logItems = Marshal.AllocHGlobal(size * records.Count), itemCount = records.Count };
            for (int i = 0; i < records.Count; i++)
                Marshal.StructureToPtr(records[i], logReport.logItems + i * size, false);
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(_NET_LogReport)));
            Marshal.StructureToPtr(logReport, pointer, false);
            return pointer;
        }

        /// <summary>
        /// Walks the tree depth-first, printing a key's values before recursing into its subkeys. A
        /// key that does not exist prints nothing. A line reads like
        /// HKEY_CURRENT_USER\Software\Talnonex\CAD\StorageDevice = DISK1.
        /// </summary>
        private static void PrintRegistry(RegistryKey parent, string path)
        {
            using (RegistryKey key = parent.OpenSubKey(path))
            {
                if (key == null)
                    return;
                foreach (string name in key.GetValueNames())
                    Console.WriteLine(@"{0}\{1} = {2}", key.Name, name, key.GetValue(name));
                foreach (string name in key.GetSubKeyNames())
                    PrintRegistry(key, name);
            }
        }
    }
}
