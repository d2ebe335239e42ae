// Stand-in for the OEE box, a device with a web server, which cannot be had here. It listens on the
// loopback address given on its command line and serves the folder given there:
//   /discover                   its dns=, name=, device=, version= lines (from the command line)
//   /fsm/<name>.dal?...         the rows of <folder>/fsm/<name>.csv whose columns named like a query
//                               parameter hold one of its comma-separated values, as the serialised
//                               DataTable; a query it cannot answer gets the serialised exception
//   anything else               the file below <folder>, e.g. /reports/index.xml
// It also takes part in UDP discovery: it announces itself with its /discover lines every few
// seconds and prints the network settings that reach it for its host name.
// Usage: OEEBox <address[:port]> <folder> [dns=.. name=.. device=.. version=..] (an empty value,
// such as "version=", leaves its line out)
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FastReport.Reporting.Base;
using FastReport.Reporting.Base.XML;

namespace OEEBox
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string[] address = args[0].Split(':');
            string folder = Path.GetFullPath(args[1]);
            var discover = new Dictionary<string, string> { { "dns", "oeebox" }, { "name", "OEE box" }, { "device", "OEEBox" }, { "version", "1.0" } };
            foreach (string arg in args.Skip(2))
                discover[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            string discoverText = string.Concat(discover.Where(kv => kv.Value.Length > 0).Select(kv => kv.Key + "=" + kv.Value + "\n"));

            new Thread(() => Discovery(IPAddress.Parse(address[0]), discover["dns"], discoverText)) { IsBackground = true }.Start();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + address[0] + ":" + (address.Length > 1 ? address[1] : "80") + "/");
            listener.Start();
            Console.WriteLine("OEE box {0} serves {1} on {2}", discover["dns"], folder, listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                string answer;
                if (path == "/discover")
                    answer = discoverText;
                else if (path.StartsWith("/fsm/") && path.EndsWith(".dal"))
                    answer = Query(Path.Combine(folder, "fsm", Path.GetFileNameWithoutExtension(path) + ".csv"), context.Request.QueryString);
                else if (File.Exists(Path.Combine(folder, path.TrimStart('/'))) && !path.Contains(".."))
                    answer = File.ReadAllText(Path.Combine(folder, path.TrimStart('/')));
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "not found: " + path;
                }
                Console.WriteLine("{0} {1} {2}", context.Response.StatusCode, context.Request.HttpMethod, context.Request.Url.PathAndQuery);
                byte[] body = new UTF8Encoding(false).GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The rows of a data file (';'-separated, column names in the first line) that the query's
        /// parameters select, as a serialised DataTable, or the serialised exception.
        /// </summary>
        static string Query(string file, System.Collections.Specialized.NameValueCollection query)
        {
            try
            {
                string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
                var table = new DataTable(Path.GetFileNameWithoutExtension(file));
                foreach (string column in lines[0].Split(';'))
                    table.Columns.Add(column);
                foreach (string line in lines.Skip(1))
                    table.Rows.Add(line.Split(';'));
                foreach (string key in query.AllKeys.Where(k => k != null && table.Columns.Contains(k)))
                {
                    string[] values = query[key].Split(',');
                    foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => !values.Contains(r[key].ToString())).ToList())
                        table.Rows.Remove(row);
                }
                return SerialisationBase<DataTable>.ToString(table);
            }
            catch (Exception e)
            {
                return e.ToXmlString();
            }
        }

        /// <summary>
        /// Announces the box every 3 seconds and prints the network settings sent for its host name.
        /// </summary>
        static void Discovery(IPAddress own, string hostName, string discoverText)
        {
            var target = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings["DiscoverAddress"]), int.Parse(ConfigurationManager.AppSettings["DiscoverPort"]));
            var receiver = new UdpClient();
            receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            receiver.Client.Bind(new IPEndPoint(IPAddress.Any, target.Port));
            var sender = new UdpClient(new IPEndPoint(own, 0)) { EnableBroadcast = true };
            byte[] announcement = Encoding.UTF8.GetBytes(discoverText);
            new Thread(() =>
            {
                while (true)
                {
                    sender.Send(announcement, announcement.Length, target);
                    Thread.Sleep(3000);
                }
            }) { IsBackground = true }.Start();
            while (true)
            {
                IPEndPoint from = null;
                string text = Encoding.UTF8.GetString(receiver.Receive(ref from));
                if (text.Split('\n').Contains("hostname=" + hostName))
                    Console.WriteLine("network settings from {0}:\n{1}", from, text);
            }
        }
    }
}
