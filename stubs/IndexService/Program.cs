// Stand-in for the PFR index service, which does not exist here: a console program that the
// service manager stand-in (stubs/ServiceController.cs) runs under Mono. It reads its settings
// through SelneNix's own Config, sends its status lines as UDP datagrams to 127.0.0.1 on
// ListenPort, and reports each file with a configured extension that it finds in the archive
// roots, at start and then every ScanInterval minutes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SelneNix;

namespace IndexService
{
    static class Program
    {
        static readonly Config config = new Config();
        static readonly UdpClient status = new UdpClient();
        // Files found by a scan, by full path.
        static readonly HashSet<string> indexed = new HashSet<string>();

        static void Main()
        {
            Send(Config.LogLevel.NOTICE, "Service started: archive roots [" + string.Join(", ", config.ArchiveRoots ?? new string[0]) +
                "], extensions [" + config.FileExtensions + "], scan interval " + config.ScanInterval +
                " mins, log level " + config.LoggingLevel + ", age limit " + config.IndexingAgeLimit + " hours");
            using (new Timer(Scan, null, 0, config.ScanInterval * 60 * 1000))
            {
                Thread.Sleep(Timeout.Infinite);
            }
        }

        // Sends one status line, unless listening is off or the line is above LoggingLevel.
        static void Send(Config.LogLevel level, string line)
        {
            if (config.ListenPort == 0 || level > config.LoggingLevel)
            {
                return;
            }
            byte[] datagram = Encoding.ASCII.GetBytes(level + ": " + line);
            lock (status)
            {
                status.Send(datagram, datagram.Length, "127.0.0.1", config.ListenPort);
            }
        }

        static bool HasIndexedExtension(string file)
        {
            return config.FileExtensions.Split(';').Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase);
        }

        static void Scan(object state)
        {
            foreach (string root in config.ArchiveRoots ?? new string[0])
            {
                try
                {
                    foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).Where(HasIndexedExtension))
                    {
                        lock (indexed)
                        {
                            indexed.Add(Path.GetFullPath(file));
                        }
                        Send(Config.LogLevel.INFO, "Found " + file);
                    }
                }
                catch (Exception ex)
                {
                    Send(Config.LogLevel.ERROR, "Cannot scan " + root + ": " + ex.Message);
                }
            }
        }
    }
}
