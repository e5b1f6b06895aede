// Stand-in for the update server the updater (CasinoVersionCheck) downloads the new version from: plain HTTP on
// 127.0.0.1 at updatePort; GET /download answers with the new version's zip (UpdateZip), sent in parts a few
// milliseconds apart so that the updater's progress shows.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public partial class GameServer
    {
        public int UpdatePort { get; private set; }

        /// <summary>
        /// The zip served: by default the new version as the updater unpacks it into the terminal's parent folder,
        /// Casino/Casino.exe with its data, and the installer's own Install.exe and Install_Data.
        /// </summary>
        public byte[] UpdateZip = DefaultZip();

        public void ServeUpdates(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            UpdatePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            stop.Token.Register(listener.Stop);
            Background(() => Accept(listener, "update", ServeUpdate));
            Log("server", "updates on http://127.0.0.1:" + UpdatePort + "/download");
        }

        void ServeUpdate(Conn conn)
        {
            StringBuilder request = new StringBuilder();
            int b;
            while (!request.ToString().EndsWith("\r\n\r\n") && (b = conn.Stream.ReadByte()) >= 0)
                request.Append((char)b);
            string line = request.ToString().Split('\r')[0];
            Log(conn.Name, "<- " + line);
            byte[] zip = line.StartsWith("GET /download ") ? UpdateZip : new byte[0];
            string status = zip.Length > 0 ? "200 OK" : "404 Not Found";
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/zip\r\nContent-Length: " + zip.Length + "\r\nConnection: close\r\n\r\n");
            conn.Stream.Write(header, 0, header.Length);
            for (int pos = 0; pos < zip.Length && !stop.IsCancellationRequested; pos += 8192)
            {
                conn.Stream.Write(zip, pos, Math.Min(8192, zip.Length - pos));
                Thread.Sleep(30);
            }
            Log(conn.Name, "-> " + status + ", " + zip.Length + " bytes");
        }

        static byte[] DefaultZip()
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (string folder in new[] { "Casino/", "Casino/Casino_Data/", "Install_Data/" })
                    archive.CreateEntry(folder);
                Add(archive, "Casino/Casino.exe", Encoding.ASCII.GetBytes("the casino terminal, new version (stand-in)\n"));
                byte[] data = new byte[256 * 1024];
                new Random(19).NextBytes(data);
                Add(archive, "Casino/Casino_Data/data.bin", data);
                Add(archive, "Install.exe", Encoding.ASCII.GetBytes("the updater (stand-in)\n"));
                Add(archive, "Install_Data/data.bin", Encoding.ASCII.GetBytes("the updater's data (stand-in)\n"));
            }
            return zip.ToArray();
        }

        static void Add(ZipArchive archive, string name, byte[] data)
        {
            using (Stream entry = archive.CreateEntry(name, CompressionLevel.NoCompression).Open())
                entry.Write(data, 0, data.Length);
        }
    }
}
