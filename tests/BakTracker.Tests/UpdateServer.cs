/*
 * Answers HTTP on a loopback port the system chose, one connection at a time, on a background
 * thread started when the class is first used. It reads the request line and skips the headers up
 * to the blank line. It then sends UpdateInfo for a line naming UpdateInfo.txt, Download for one
 * naming a .zip, or a 404 otherwise, each with Connection: close. EnsureStarted publishes the port
 * as http_proxy, and Requests counts the replies already written.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BakTracker.Tests
{
    /// <summary>
    /// A loopback HTTP server that the tests reach as the proxy (http_proxy), so that the programme's
    /// update address stays as written: it serves the update information and the download.
    /// </summary>
    public static class UpdateServer
    {
        private static readonly TcpListener s_listener = Start();
        /// <summary>
        /// Changed only through Interlocked, on the server thread.
        /// </summary>
        private static int s_requests;

        /// <summary>The update information, or null for a 404.</summary>
        public static string UpdateInfo { get; set; }

        public const string Download = "new version bytes";

        public static int Requests { get { return s_requests; } }

        public static void EnsureStarted()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)s_listener.LocalEndpoint).Port + "/");
        }

        private static TcpListener Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        string requestLine = reader.ReadLine() ?? "";
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        // A proxied request line carries the full address, so a substring test on
                        // it picks the reply; a null UpdateInfo also gives a 404.
                        string body = requestLine.Contains("UpdateInfo.txt") ? UpdateInfo : requestLine.Contains(".zip") ? Download : null;
                        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
                        byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n",
                            body == null ? "404 Not Found" : "200 OK", bytes.Length));
                        stream.Write(head, 0, head.Length);
                        stream.Write(bytes, 0, bytes.Length);
                        // Counted after the reply is written, so anyone waiting on Requests sees a
                        // finished answer.
                        Interlocked.Increment(ref s_requests);
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
