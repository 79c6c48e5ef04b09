// Stands in for the vendor's licence web service: answers the SOAP calls of TALDANEX's SharewareService proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace WebServiceStandIn
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1, reached as the client's HTTP proxy. It refuses every licence,
    /// stores error reports, log chunks, registrations and feedback in its data folder under new ids,
    /// and answers the version check from the newest-version file.
    /// </summary>
    public class StandInServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tns = "http://tempuri.org/";

        private readonly TcpListener _listener;
        private readonly string _dataFolder;
        private readonly string _newestVersionFile;

        /// <param name="port">The port to listen on; 0 picks a free one.</param>
        /// <param name="dataFolder">Where the support calls are stored.</param>
        /// <param name="newestVersionFile">Line 1 the newest version, optional line 2 its download URL.</param>
        public StandInServer(int port, string dataFolder, string newestVersionFile)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _dataFolder = dataFolder;
            _newestVersionFile = newestVersionFile;
        }

        /// <summary>The port it listens on, once started.</summary>
        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>Starts listening; requests are answered one at a time on a background thread.</summary>
        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            _listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                using (client)
                {
                    try { Handle(client.GetStream()); }
                    catch (IOException) { }
                }
            }
        }

        private void Handle(NetworkStream stream)
        {
            // The request line carries the service's absolute URL; the host is ignored.
            ReadLine(stream);
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (string line; (line = ReadLine(stream)) != "";)
            {
                int colon = line.IndexOf(':');
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string value;
            if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            // Only Content-Length sets the body, so a chunked body is read as empty, where a full
            // HTTP/1.1 server decodes it.
            byte[] body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
            for (int read = 0, n; read < body.Length; read += n)
            {
                n = stream.Read(body, read, body.Length - read);
                if (n == 0)
                    throw new IOException("The connection closed before the request's end.");
            }

            string status = "200 OK";
            XElement answer;
            try
            {
                // XmlTextReader keeps line breaks as sent, so log chunks are stored byte for byte.
                XDocument request = XDocument.Load(new XmlTextReader(new MemoryStream(body)), LoadOptions.PreserveWhitespace);
                answer = Answer(request.Root.Element(Soap + "Body").Elements().First());
            }
            catch (Exception ex)
            {
                status = "500 Internal Server Error";
                answer = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
            }
            XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", answer));
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
            // Each connection carries one request and is then closed; a regular HTTP/1.1 server
            // keeps it open for more.
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Does the work of one web method and builds its response element.</summary>
        private XElement Answer(XElement call)
        {
            string method = call.Name.LocalName;
            object result;
            string message = null;
            switch (method)
            {
                case "GetDefaultDataStore":
                    throw new InvalidOperationException("This licence server refuses to hand out a data store.");
                case "GetRegistrationKey":
                    result = "";
                    message = "No payment was received for invoice " + Arg(call, "invoice") + ".";
                    break;
                case "SubmitException":
                    result = Store("exceptions", call);
                    message = "Error report " + result + " was received.";
                    break;
                case "RegisterUser":
                    result = Store("registrations", call);
                    message = "Registration " + result + " was received.";
                    break;
                case "SubmitFeedback":
                    result = Store("feedback", call);
                    message = "Feedback " + result + " was received.";
                    break;
                case "SubmitLogFile":
                    result = StoreLogChunk(call, out message);
                    break;
                case "CheckForUpdate":
                    result = CheckForUpdate(Arg(call, "currentVersion"));
                    break;
                case "VerifyConnection":
                    result = true;
                    break;
                default:
                    throw new InvalidOperationException("Unknown method " + method + ".");
            }
            return new XElement(Tns + (method + "Response"),
                new XElement(Tns + (method + "Result"), result),
                message == null ? null : new XElement(Tns + "resultMessage", message));
        }

        private static string Arg(XElement call, string name)
        {
            return (string)call.Element(Tns + name);
        }

        /// <summary>Writes the call's fields as "Name: value" lines to kind/&lt;new id&gt;.txt.</summary>
        private int Store(string kind, XElement call)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_dataFolder, kind)).FullName;
            int id = Directory.GetFiles(dir, "*.txt").Length + 1;
            File.WriteAllText(Path.Combine(dir, id + ".txt"),
                string.Concat(call.Elements().Select(e => e.Name.LocalName + ": " + e.Value + "\n")));
            return id;
        }

        /// <summary>Stores a log chunk as received; logID 0 starts a new log.</summary>
        private int StoreLogChunk(XElement call, out string message)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_dataFolder, "logs")).FullName;
            string index = Path.Combine(dir, "index.txt");
            string[] lines = File.Exists(index) ? File.ReadAllLines(index) : new string[0];
            int seq = lines.Length + 1;
            int logId = int.Parse(Arg(call, "logID"));
            if (logId == 0)
                logId = lines.Select(l => int.Parse(l.Split(' ')[1].Substring("log=".Length))).DefaultIfEmpty(0).Max() + 1;
            string data = Arg(call, "logData") ?? "";
            File.WriteAllText(Path.Combine(dir, "log-" + logId + "-chunk-" + seq + ".txt"), data);
            File.AppendAllText(index, seq + " log=" + logId + " exception=" + Arg(call, "exceptionID") + " bytes=" + Encoding.UTF8.GetByteCount(data) + "\n");
            message = "Chunk " + seq + " of log " + logId + " was received.";
            return logId;
        }

        /// <summary>A ProductVersion's elements; NewVersion only when the newest version is newer.</summary>
        private IEnumerable<XElement> CheckForUpdate(string currentVersion)
        {
            string[] lines = File.ReadAllLines(_newestVersionFile).Where(l => !l.StartsWith("#")).ToArray();
            bool newer = new Version(lines[0].Trim()) > new Version(currentVersion);
            return new[]
            {
                new XElement(Tns + "Date", DateTime.Today),
                new XElement(Tns + "IsCritical", false),
                new XElement(Tns + "PreventInstall", false),
                newer && lines.Length > 1 ? new XElement(Tns + "UpdateURL", lines[1].Trim()) : null,
                new XElement(Tns + "CurrentVersion", currentVersion),
                newer ? new XElement(Tns + "NewVersion", lines[0].Trim()) : null,
                newer ? new XElement(Tns + "UpdateMessage", "Version " + lines[0].Trim() + " is available.") : null,
            }.Where(e => e != null);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) != '\n'; )
            {
                if (b < 0)
                    throw new IOException("The connection closed before the headers' end.");
                line.Append((char)b);
            }
            return line.ToString().TrimEnd('\r');
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
