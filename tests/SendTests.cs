/*
 * Checks that exported files are mailed to every remote client. A minimal SMTP server runs on a
 * background thread on a loopback port and records each message's commands and data. The SMTP
 * host, port, sender and client list are written under GUI_Library.RemoteClientsRegistryFolder
 * before sending. The test then expects one message per client, in list order, each carrying the
 * subject and both file names.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using Talnonex.GUILibrary;
using Xunit;

namespace GUILibrary.Tests
{
    public class SendTests : TestBase
    {
        [Fact]
        public void TheExportedFilesGoToEachRemoteClient()
        {
            // Port 0 lets the operating system pick a free port, which is read back and stored as
            // SmtpPort.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<string> messages = new List<string>();
            // The server thread stops after two messages, one for each client below.
            Thread server = new Thread(() => Serve(listener, messages, 2));
            server.Start();
            string key = @"HKEY_CURRENT_USER\" + GUI_Library.RemoteClientsRegistryFolder;
            Registry.SetValue(key, "SmtpHost", "127.0.0.1");
            Registry.SetValue(key, "SmtpPort", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            Registry.SetValue(key, "From", "export@example.com");
            // Two clients separated by "; " should produce two separate messages, cutting first.
            Registry.SetValue(key, "Clients", "cutting@example.com; plotter@example.com");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "FRONT.dxf"), "0\nSECTION");
            File.WriteAllText(Path.Combine(folder, "BACK.dxf"), "0\nSECTION");

            // The file paths are passed as one string joined by ";", followed by the subject.
            new GUI_Library().SendExportedFilesToRemoteClients(Path.Combine(folder, "FRONT.dxf") + ";" + Path.Combine(folder, "BACK.dxf"), "Export of SHIRT");

            // The 10 second limit fails the test if the sender never finishes, instead of hanging
            // the run.
            Assert.True(server.Join(10000));
            listener.Stop();
            Assert.Equal(2, messages.Count);
            Assert.Contains("RCPT TO:<cutting@example.com>", messages[0]);
            Assert.Contains("RCPT TO:<plotter@example.com>", messages[1]);
            foreach (string message in messages)
            {
                Assert.Contains("Subject: Export of SHIRT", message);
                Assert.Contains("FRONT.dxf", message);
                Assert.Contains("BACK.dxf", message);
            }
        }

        /// <summary>
        /// Takes count messages the way an SMTP server does and keeps each one's commands and data.
        /// </summary>
        private static void Serve(TcpListener listener, List<string> messages, int count)
        {
            // The count is checked only between connections, and every connection is served until
            // QUIT or disconnect.
            while (messages.Count < count)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // The 220 greeting must come first; an SMTP client waits for it before sending
                    // any command.
                    writer.WriteLine("220 localhost");
                    string line, message = string.Empty;
                    // Each command line is kept and answered with 250. QUIT, or a closed
                    // connection that makes ReadLine return null, ends the session.
                    while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                    {
                        message += line + "\n";
                        if (line == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            // The message body runs until a line holding only "."; it is kept
                            // together with the commands sent before it.
                            while ((line = reader.ReadLine()) != ".")
                                message += line + "\n";
                            messages.Add(message);
                        }
                        // This 250 answers the end of DATA as well as every ordinary command.
                        writer.WriteLine("250 OK");
                    }
                    writer.WriteLine("221 bye");
                }
            }
        }
    }
}
