/*
 * Reads timecodes and asks an indexing service on localhost port 60792, over HTTP, to index a
 * media file, report byte offsets for a timecode range, rebuild a partial file and report how far
 * that rebuild has got. mqTimecode parses, normalises and formats hh:mm:ss:ff values, using ';'
 * before the frames for drop-frame rates. IndexDriver sends requests about one file, with the path
 * URL-encoded into the query. Each response is loaded as XML and read from its root element's
 * attributes. The frame rate stored by a successful isIndexed or indexedFile is sent by the later
 * byteRange and startRegen calls.
 */
using System;
using System.Net;
using System.Xml;
using System.IO;
using System.Web;
using System.Management;

namespace IndexerTest
{
    class mqTimecode
    {
        /// <summary>
        /// Splits on either ':' or ';', so "10:00:00;00" and "10:00:00:00" parse alike; fewer than
        /// four parts throws.
        /// </summary>
        public mqTimecode(string sTime, string sFrameRate)
        {
            char[] sep = { ';', ':' };
            string[] sParts = sTime.Split(sep);
            hours = int.Parse(sParts[0]);
            mins = int.Parse(sParts[1]);
            secs = int.Parse(sParts[2]);
            frames = int.Parse(sParts[3]);

            rate = float.Parse(sFrameRate);
        }

        public mqTimecode(mqTimecode rhs)
        {
            // copy constructor
            hours = rhs.hours;
            mins = rhs.mins;
            secs = rhs.secs;
            frames = rhs.frames;
            rate = rhs.rate;
        }

        /// <summary>
        /// Carries overflow upward, rounding the rate to whole frames per second: at 29.97 the
        /// divisor is 30, so 45 frames become 1 second and 15 frames.
        /// </summary>
        public void normalise()
        {
            if (frames >= rate)
            {
                secs += frames / ((int)(rate + 0.5));
                frames = frames % ((int)(rate + 0.5));
            }

            if (secs >= 60)
            {
                mins += secs / 60;
                secs = secs % 60;
            }

            if (mins >= 60)
            {
                hours += mins / 60;
                mins = mins % 60;
            }

            // Drop-frame timecode skips frame numbers 0 and 1 at the start of every minute except
            // each tenth, so such a time is moved to frame 2.
            if (secs == 0 && mins % 10 != 0 && frames < 2 && isDrop())
                frames = 2;
        }

        private bool isDrop()
        {
            // A rate within 0.1 of 29.97 or 59.98 counts as drop-frame.
            return (Math.Abs(rate - 29.97) < 0.1 || Math.Abs(rate - 59.98) < 0.1);
        }

        public string asString()
        {
            // Hours 1, minutes 2, seconds 3 and frames 4 give "01:02:03;04" at 29.97 and
            // "01:02:03:04" at 25.
            char chSep = isDrop() ? ';' : ':';

            return String.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}{3}{4,2:D2}", hours, mins, secs, chSep, frames);
        }

        public int hours { get; set; }
        public int mins { get; set; }
        public int secs { get; set; }
        public int frames { get; set; }
        public float rate { get; set; }
    }

    class IndexDriver
    {
        private string m_sFile;
        private string m_sFrameRate;
        /// <summary>
        /// Holds the failure text from the last request: the indexer's result and error string, or
        /// a WebException message.
        /// </summary>
        public string results { get; set; }
        /// <summary>
        /// Set only when the service reports success.
        /// </summary>
        public mqTimecode tcStart;
        public int duration;

        public IndexDriver(string sFile)
        {
            m_sFile = sFile;
        }

        private string makeSafe(string sFile)
        {
            // Encodes characters such as '\', '&' and spaces, which would otherwise break up the
            // query string.
            return HttpUtility.UrlEncode(sFile);
        }

        /// <summary>
        /// Returns true only when the service reports "Succeeded"; a WebException gives false, but
        /// XML errors are not caught here.
        /// </summary>
        public bool isIndexed()
        {
            UriBuilder requestUri = new UriBuilder();
            requestUri.Scheme = "http";
            requestUri.Host = "localhost";
            requestUri.Port = 60792;
            requestUri.Path = "filestatus";
            requestUri.Query = "filepath=" + makeSafe(m_sFile);

            var request = (HttpWebRequest)WebRequest.Create(requestUri.Uri);
            try
            {
                WebResponse result = request.GetResponse();
                if ( _extractXML( result.GetResponseStream() ) )
                    return true;
            }
            catch (WebException ex)
            {
                Console.WriteLine("File [" + m_sFile + "] not indexed -- exception [" + ex.Message + "]");
                return false;
            }

            return false;
        }

        public bool indexedFile()
        {
            UriBuilder requestUri = new UriBuilder();
            requestUri.Scheme = "http";
            requestUri.Host = "localhost";
            requestUri.Port = 60792;
            requestUri.Path = "indexfile";
            // testOnly=1 is passed to the service along with the path.
            requestUri.Query = "filepath=" + makeSafe(m_sFile) + "&testOnly=1";

            var request = (HttpWebRequest)WebRequest.Create(requestUri.Uri);
            
            //1000 second timeouts!
            request.Timeout = 1000000;
            request.ReadWriteTimeout = 1000000;

            // Cleared first so that a message from an earlier call does not survive a successful
            // run.
            results = "";

            try
            {
                WebResponse result = request.GetResponse();
                if (_extractXML( result.GetResponseStream() ) )
                    return true;
            }
            catch (WebException ex)
            {
                Console.WriteLine("File [" + m_sFile + "] not indexed -- exception [" + ex.Message + "]");

                results = ex.Message;

                return false;
            }

            return false;
        }

        /// <summary>
        /// Needs m_sFrameRate from an earlier successful isIndexed or indexedFile; the offsets come
        /// back through the ref parameters and are left unchanged on failure.
        /// </summary>
        public bool byteRange(mqTimecode tcIn, mqTimecode tcOut, ref long inByte, ref long outByte)
        {
            try
            {
                UriBuilder requestUri = new UriBuilder();
                requestUri.Scheme = "http";
                requestUri.Host = "localhost";
                requestUri.Port = 60792;
                requestUri.Path = "fileoffsets";

                requestUri.Query = "filepath=" + makeSafe(m_sFile) +
                                    "&fileframerate=" + m_sFrameRate +
                                    "&tcin=" + tcIn.asString() +
                                    "&tcout=" + tcOut.asString();

                var request = (HttpWebRequest)WebRequest.Create(requestUri.Uri);

                //100 second timeouts!
                request.Timeout = 100000;
                request.ReadWriteTimeout = 100000;

                WebResponse result = request.GetResponse();

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs or entities named in the response are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(result.GetResponseStream());
                result.Close();

                XmlElement rootNode = xmlDoc["fileoffsetvalues"];

                // The attributes hold hex strings such as "0x1F", which _convert turns into 31.
                inByte = _convert(rootNode.Attributes["in_bytes"].Value);
                outByte = _convert(rootNode.Attributes["out_bytes"].Value);

                return true;
            }
            catch (WebException ex)
            {
                Console.WriteLine("File [" + m_sFile + "] not indexed -- exception [" + ex.Message + "]");
                return false;
            }
        }

        /// <summary>
        /// Asks the service with PUT to write outFile from the range; it returns true once the
        /// status is logged, whatever that status says, and false only on a WebException.
        /// </summary>
        public bool startRegen(mqTimecode tcIn, mqTimecode tcOut,
                              long inByte, long outByte,
                              string partFile, string outFile)
        {
            try
            {
                UriBuilder requestUri = new UriBuilder();
                requestUri.Scheme = "http";
                requestUri.Host = "localhost";
                requestUri.Port = 60792;
                requestUri.Path = "partialfile";

                requestUri.Query = "filepath=" + makeSafe(m_sFile) +
                                    "&tcin=" + tcIn.asString() +
                                    "&tcout=" + tcOut.asString() +
                                    "&fileframerate=" + m_sFrameRate +
                                    "&part_file=" + makeSafe(partFile) +
                                    "&out_filename=" + makeSafe(outFile);

                var request = (HttpWebRequest)WebRequest.Create(requestUri.Uri);
                request.Method = "PUT";

                WebResponse result = request.GetResponse();

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(result.GetResponseStream());
                result.Close();

                XmlElement rootNode = xmlDoc["partialfile"];

                Console.WriteLine("Restoring File [" + outFile + "] Status [" +
                                        rootNode.Attributes["partialfileResult"].Value + "]");
            }
            catch (WebException ex)
            {
                Console.WriteLine("File [" + m_sFile + "] not indexed -- exception [" + ex.Message + "]");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads an IndexerReport and closes the stream. On failure it fills results and returns
        /// false. On success it stores the start timecode, duration and frame rate for later calls.
        /// </summary>
        private bool _extractXML(Stream resp)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(resp);
            resp.Close();

            XmlElement rootNode = xmlDoc["IndexerReport"];

            if (rootNode.Attributes["IndexResult"].Value != "Succeeded")
            {
                Console.WriteLine("Indexer returned: " + rootNode.Attributes["IndexResult"].Value);

                results = rootNode.Attributes["IndexResult"].Value;

                if (rootNode.HasAttribute("errorStr"))
                {
                    // The error string goes on its own line below the result word.
                    results += "\r\n";
                    results += rootNode.Attributes["errorStr"].Value;
                }

                return false;
            }

            string sTC = rootNode.Attributes["FileStartTC"].Value;
            string sDur = rootNode.Attributes["FileDuration"].Value;
            m_sFrameRate = rootNode.Attributes["FileFrameRate"].Value;

            tcStart = new mqTimecode(sTC, m_sFrameRate);
            // Kept as the integer the service sends; no unit is applied here.
            duration = int.Parse(sDur);

            return true;
        }

        /// <summary>
        /// Skips the first two characters and parses the rest as hexadecimal.
        /// </summary>
        static private long _convert(string hex)
        {
            if (hex[1] == 'x')
                return long.Parse(hex.Substring(2), System.Globalization.NumberStyles.HexNumber);
            else
                return long.Parse(hex.Substring(2), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Returns true when polling can stop, that is when the phase is "Complete" or "Failed" or
        /// the report has an error attribute. It returns false while work goes on and on a
        /// WebException.
        /// </summary>
        public bool getStatus(string outFile)
        {
            try
            {
                UriBuilder requestUri = new UriBuilder();
                requestUri.Scheme = "http";
                requestUri.Host = "localhost";
                requestUri.Port = 60792;
                requestUri.Path = "partialfilestatus";

                requestUri.Query = "targetpartialname=" + makeSafe(outFile);

                var request = (HttpWebRequest)WebRequest.Create(requestUri.Uri);

                WebResponse result = request.GetResponse();

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(result.GetResponseStream());
                result.Close();

                XmlElement rootNode = xmlDoc["partialfilestatus"];

                if (rootNode.Attributes.GetNamedItem("error") == null)
                {
                    string sPhase = rootNode.Attributes["phase"].Value;

                    Console.WriteLine("Restoring File [" + outFile + "] Status [" +
                    sPhase + ": " + rootNode.Attributes["percentcomplete"].Value + "]");

                    return (sPhase == "Complete" || sPhase == "Failed");
                }

                Console.WriteLine("Restoring File [" + outFile + "] failed");
                return true; // abort
            }
            catch (WebException ex)
            {
                Console.WriteLine("File [" + m_sFile + "] not indexed -- exception [" + ex.Message + "]");
                return false;
            }
        }
    }
}
