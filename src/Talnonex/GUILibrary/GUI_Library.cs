using System;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.RegistryKit;
using Talnonex.WorkerLibrary;

namespace Talnonex.GUILibrary
{
    /// <summary>
    /// The library's entry class, which the host program calls.
    /// </summary>
    public class GUI_Library : IGUI_Library
    {
        /// <summary>
        /// Settings of SendExportedFilesToRemoteClients: SmtpHost, SmtpPort, From, and Clients,
        /// the clients' addresses separated by ';'.
        /// </summary>
        public const string RemoteClientsRegistryFolder = DCURegistryItems.ConversionRegistryFolder + @"\RemoteClients";

        /// <summary>
        /// Shows the options of the export page whose OptionPage name is name; None when no page
        /// is so named.
        /// </summary>
        public DialogResult DisplayOptionsForConverter(string name)
        {
            OptionPage page;
            if (!Enum.IsDefined(typeof(OptionPage), name) || !Enum.TryParse(name, out page))
                return DialogResult.None;
            return DisplayOptionsForExportType((int)page);
        }

        public DialogResult DisplayOptionsForExportType(int nExportType)
        {
            using (OptionsForm form = new OptionsForm(ConvertDirection.Export, (OptionPage)nExportType))
            {
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the log of an import; obj points to the host's _NET_LogReport.
        /// </summary>
        public void DisplayLog(IntPtr obj)
        {
            _NET_LogReport log = (_NET_LogReport)Marshal.PtrToStructure(obj, typeof(_NET_LogReport));
            Show(new ShowDCULog(log));
        }

        public void DisplayLogFromString(string report, int typeOfConversion)
        {
            Show(new ShowDCULog(report, typeOfConversion));
        }

        /// <summary>
        /// Writes every options page's values, its defaults where none stand yet, to the registry.
        /// </summary>
        public void InitOptionsRegistry()
        {
            foreach (OptionPage page in Enum.GetValues(typeof(OptionPage)))
            {
                using (Options.GUIOptions options = OptionsForm.CreatePage(page))
                {
                    options.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Sends the files, separated by ';' in fileList, as attachments of one message with that
        /// subject to each remote client.
        /// </summary>
        public void SendExportedFilesToRemoteClients(string fileList, string subject)
        {
            string clients = RegistryWorker.GetRegistryStringValue(RemoteClientsRegistryFolder, "Clients") ?? string.Empty;
            string from = RegistryWorker.GetRegistryStringValue(RemoteClientsRegistryFolder, "From") ?? Environment.UserName + "@" + Environment.MachineName;
            string[] files = fileList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            using (SmtpClient smtp = new SmtpClient(RegistryWorker.GetRegistryStringValue(RemoteClientsRegistryFolder, "SmtpHost"),
                                                    int.Parse(RegistryWorker.GetRegistryStringValue(RemoteClientsRegistryFolder, "SmtpPort") ?? "25")))
            {
                foreach (string client in clients.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    using (MailMessage message = new MailMessage(from, client.Trim(), subject, string.Empty))
                    {
                        foreach (string file in files)
                            message.Attachments.Add(new Attachment(file.Trim()));
                        smtp.Send(message);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the log modally, unless it closed itself for want of rows.
        /// </summary>
        private static void Show(ShowDCULog log)
        {
            using (log)
            {
                if (!log.IsDisposed)
                    log.ShowDialog();
            }
        }
    }
}
