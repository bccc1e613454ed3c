// Stand-in for the PFR index service, which does not exist here: a console program that the
// service manager stand-in (stubs/ServiceController.cs) runs under Mono. It reads its settings
// through SelneNix's own Config, sends its status lines as UDP datagrams to 127.0.0.1 on
// ListenPort, and reports each file with a configured extension that it finds in the archive
// roots, at start and then every ScanInterval minutes. It also answers IndexDriver's HTTP calls on
// localhost:60792. It cannot read video containers, so it takes every file as 25 frames a second
// from 00:00:00:00 with 1000 bytes a frame.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using SelneNix;

namespace IndexService
{
    static class Program
    {
        const int FrameRate = 25;
        const int BytesPerFrame = 1000;
        static readonly Config config = new Config();
        static readonly UdpClient status = new UdpClient();
        // Files found by a scan or indexed by an indexfile call, by full path.
        static readonly HashSet<string> indexed = new HashSet<string>();
        // The phase of each partial restore, by its out file name.
        static readonly Dictionary<string, string> restores = new Dictionary<string, string>();

        static void Main()
        {
            Send(Config.LogLevel.NOTICE, "Service started: archive roots [" + string.Join(", ", config.ArchiveRoots ?? new string[0]) +
                "], extensions [" + config.FileExtensions + "], scan interval " + config.ScanInterval +
                " mins, log level " + config.LoggingLevel + ", age limit " + config.IndexingAgeLimit + " hours");
            using (new Timer(Scan, null, 0, config.ScanInterval * 60 * 1000))
            {
                Serve();
            }
        }

        // Answers one request a connection over a plain TcpListener: Mono's HttpListener answers 411
        // to a PUT with no body, which is what IndexDriver.startRegen sends.
        static void Serve()
        {
            var server = new TcpListener(IPAddress.Loopback, 60792);
            server.Start();
            while (true)
            {
                using (TcpClient client = server.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    try
                    {
                        Reply(stream);
                    }
                    catch (Exception ex)
                    {
                        Send(Config.LogLevel.ERROR, "Request failed: " + ex.Message);
                    }
                }
            }
        }

        static void Reply(NetworkStream stream)
        {
            // For example "GET /indexfile?filepath=...&testOnly=1 HTTP/1.1", then headers up to an
            // empty line; IndexDriver sends no body.
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = reader.ReadLine().Split(' ');
            while (reader.ReadLine().Length > 0)
            {
            }
            string httpStatus = "200 OK";
            XElement reply;
            try
            {
                var uri = new Uri(new Uri("http://localhost/"), request[1]);
                reply = Answer(uri.AbsolutePath, HttpUtility.ParseQueryString(uri.Query));
            }
            catch (Exception ex)
            {
                httpStatus = "400 Bad Request";
                reply = new XElement("error", ex.Message);
            }
            Send(Config.LogLevel.INFO, request[0] + " " + request[1] + ": " + reply);
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + httpStatus + "\r\nContent-Type: text/xml\r\nContent-Length: " +
                                                  body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        static XElement Answer(string path, NameValueCollection query)
        {
            string file = query["filepath"];
            switch (path)
            {
                case "/indexfile":
                    XElement report = Index(file);
                    if (query["testOnly"] != "1" && (string)report.Attribute("IndexResult") == "Succeeded")
                    {
                        lock (indexed)
                        {
                            indexed.Add(Path.GetFullPath(file));
                        }
                    }
                    return report;
                case "/filestatus":
                    lock (indexed)
                    {
                        return indexed.Contains(Path.GetFullPath(file)) ? Index(file) : Report("NotIndexed", "Not indexed: " + file);
                    }
                case "/fileoffsets":
                    return new XElement("fileoffsetvalues",
                        new XAttribute("in_bytes", "0x" + (Frame(query["tcin"]) * BytesPerFrame).ToString("X")),
                        new XAttribute("out_bytes", "0x" + ((Frame(query["tcout"]) + 1) * BytesPerFrame - 1).ToString("X")));
                case "/partialfile":
                    // It cannot rewrap video, so the out file is a copy of the part file.
                    string phase = "Failed";
                    if (File.Exists(query["part_file"]))
                    {
                        File.Copy(query["part_file"], query["out_filename"], true);
                        phase = "Complete";
                    }
                    lock (restores)
                    {
                        restores[query["out_filename"]] = phase;
                    }
                    return new XElement("partialfile", new XAttribute("partialfileResult", phase));
                case "/partialfilestatus":
                    string target = query["targetpartialname"];
                    lock (restores)
                    {
                        if (!restores.TryGetValue(target, out phase))
                        {
                            return new XElement("partialfilestatus", new XAttribute("error", "No such restore: " + target));
                        }
                    }
                    return new XElement("partialfilestatus", new XAttribute("phase", phase),
                        new XAttribute("percentcomplete", phase == "Complete" ? 100 : 0));
                default:
                    throw new ArgumentException("No such call: " + path);
            }
        }

        // The IndexerReport of a file that the service can index, or the reason why it cannot.
        static XElement Index(string file)
        {
            if (!File.Exists(file))
            {
                return Report("Failed", "No such file: " + file);
            }
            if (!HasIndexedExtension(file))
            {
                return Report("Failed", "Extension not indexed: " + Path.GetExtension(file));
            }
            return new XElement("IndexerReport", new XAttribute("IndexResult", "Succeeded"),
                new XAttribute("FileStartTC", "00:00:00:00"),
                new XAttribute("FileDuration", new FileInfo(file).Length / BytesPerFrame),
                new XAttribute("FileFrameRate", FrameRate));
        }

        // The frame count of a time code such as 00:00:02:00 or 00:00:02;00.
        static long Frame(string timecode)
        {
            int[] fields = timecode.Split(':', ';').Select(int.Parse).ToArray();
            return ((fields[0] * 60L + fields[1]) * 60 + fields[2]) * FrameRate + fields[3];
        }

        static XElement Report(string result, string error)
        {
            return new XElement("IndexerReport", new XAttribute("IndexResult", result), new XAttribute("errorStr", error));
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
