// Stand-in for SQL Server, which can't run on these machines: a loopback TDS 7.4 server (no
// encryption) that checks the one SQL login it was started with, keeps each database as a file
// <name>.mdf in its data folder, and answers exactly the statements that BakTracker sends: the
// database list, whether a database exists, BACKUP DATABASE ... TO DISK and RESTORE DATABASE ...
// FROM DISK (WITH REPLACE when asked). A backup holds the database file's bytes. Anything else, an
// unknown database or a wrong login gets a SQL error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>SqlServer.exe port user password dataFolder</summary>
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: SqlServer.exe <port> <user> <password> <data folder>");
                return 2;
            }
            var server = new TdsServer(int.Parse(args[0]), args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on localhost," + server.Port + ", data in " + args[3]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    public class SqlError : Exception
    {
        public SqlError(int number, byte severity, string message) : base(message)
        {
            Number = number;
            Severity = severity;
        }

        public int Number { get; private set; }
        public byte Severity { get; private set; }
    }

    public class TdsServer
    {
        private const int PacketSize = 4096;
        private static readonly byte[] s_collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpListener m_listener;
        private readonly string m_user;
        private readonly string m_password;
        private readonly string m_dataFolder;
        private readonly object m_filesLock = new object();

        public TdsServer(int port, string user, string password, string dataFolder)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_user = user;
            m_password = password;
            m_dataFolder = dataFolder;
        }

        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            Directory.CreateDirectory(m_dataFolder);
            m_listener.Start();
            new Thread(AcceptConnections) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
        }

        public string DatabaseFileName(string database)
        {
            return Path.Combine(m_dataFolder, database + ".mdf");
        }

        private void AcceptConnections()
        {
            while (true)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        var reply = new TokenWriter();
                        bool close = false;
                        switch (type)
                        {
                            case 0x12: WritePreLogin(reply); break;
                            case 0x10: close = !Login(message, reply); break;
                            case 0x01: Batch(message, reply); break;
                            case 0x03: Rpc(message, reply); break;
                            case 0x06: reply.Done(0xFD, 0x20, 0, 0); break;
                            // Any other packet type, such as a transaction manager request sent
                            // for a client-side transaction, gets an empty reply and the
                            // connection is closed, whereas SQL Server answers it.
                            default: close = true; break;
                        }
                        Send(stream, reply.ToArray());
                        if (close) return;
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        #region Packets

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(stream, header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                if (!ReadExactly(stream, payload, payload.Length)) return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        private static void Send(Stream stream, byte[] data)
        {
            byte packetId = 1;
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                var packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
            stream.Flush();
        }

        #endregion

        #region Login

        private static void WritePreLogin(TokenWriter reply)
        {
            // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then their data.
            byte[][] data =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 }
            };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                reply.Byte((byte)i);
                reply.UInt16BigEndian(offset);
                reply.UInt16BigEndian(data[i].Length);
                offset += data[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] d in data) reply.Bytes(d);
        }

        private static string LoginString(byte[] login, int position, bool password = false)
        {
            int offset = BitConverter.ToUInt16(login, position);
            int length = BitConverter.ToUInt16(login, position + 2) * 2;
            var bytes = new byte[length];
            Buffer.BlockCopy(login, offset, bytes, 0, length);
            if (password)
            {
                // LOGIN7 scrambles the password: each byte has its nibbles swapped, then XOR 0xA5.
                for (int i = 0; i < bytes.Length; i++)
                {
                    int b = bytes[i] ^ 0xA5;
                    bytes[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
                }
            }
            return Encoding.Unicode.GetString(bytes);
        }

        private bool Login(byte[] login, TokenWriter reply)
        {
            string user = LoginString(login, 40);
            string password = LoginString(login, 44, true);
            string database = LoginString(login, 68);
            if (database.Length == 0) database = "master";

            // Only the one SQL login given on the command line is accepted. A Windows (integrated
            // security) login carries an empty user name, so it fails here with error 18456,
            // unlike SQL Server, which can accept it.
            if (user != m_user || password != m_password)
            {
                reply.Message(0xAA, 18456, 14, string.Format("Login failed for user '{0}'.", user));
                reply.Done(0xFD, 0x02, 0, 0);
                return false;
            }
            if (!DatabaseExists(database))
            {
                reply.Message(0xAA, 4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database));
                reply.Done(0xFD, 0x02, 0, 0);
                return false;
            }

            reply.EnvChange(1, database, "master");
            reply.Byte(0xE3);
            reply.UInt16(3 + s_collation.Length);
            reply.Byte(7);
            reply.Byte((byte)s_collation.Length);
            reply.Bytes(s_collation);
            reply.Byte(0);
            // The packet size is always announced as 4096, and replies are always split at that
            // size, whatever size the client asked for in its login. SQL Server grants the
            // requested size.
            reply.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());

            var ack = new TokenWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            byte[] ackData = ack.ToArray();
            reply.Byte(0xAD);
            reply.UInt16(ackData.Length);
            reply.Bytes(ackData);
            reply.Done(0xFD, 0, 0, 0);
            return true;
        }

        #endregion

        #region Requests

        private void Batch(byte[] message, TokenWriter reply)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            Execute(sql, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), reply, 0xFD);
        }

        private void Rpc(byte[] message, TokenWriter reply)
        {
            var reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            reader.BaseStream.Position = reader.ReadInt32();
            int nameLength = reader.ReadUInt16();
            int procId = nameLength == 0xFFFF ? reader.ReadUInt16() : -1;
            if (procId == -1) reader.ReadBytes(nameLength * 2);
            reader.ReadUInt16();

            var values = new List<KeyValuePair<string, string>>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                reader.ReadByte();
                values.Add(new KeyValuePair<string, string>(name, ReadValue(reader)));
            }

            if (procId != 10 || values.Count < 1)
            {
                reply.Message(0xAA, 2812, 16, "The SQL Server stand-in runs only sp_executesql.");
                reply.Done(0xFE, 0x02, 0, 0);
                return;
            }
            // The first two sp_executesql arguments are the statement and the parameter
            // declaration. The declaration is skipped unread, and the rest are matched by name,
            // case-insensitively, with no check against their declared types, unlike SQL Server.
            var parameters = values.Skip(2).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);
            Execute(values[0].Value, parameters, reply, 0xFF);
            reply.Byte(0x79);
            reply.Int32(0);
            reply.Done(0xFE, 0, 0xE0, 0);
        }

        /// <summary>Reads a character parameter's value (NVARCHAR, VARCHAR, NCHAR, CHAR; PLP for max).</summary>
        private static string ReadValue(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            if (type != 0xE7 && type != 0xA7 && type != 0xEF && type != 0xAF)
                throw new InvalidDataException("The SQL Server stand-in takes character parameters only.");
            int maxLength = reader.ReadUInt16();
            reader.ReadBytes(5);
            Encoding encoding = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Default;
            if (maxLength != 0xFFFF)
            {
                int length = reader.ReadUInt16();
                return length == 0xFFFF ? null : encoding.GetString(reader.ReadBytes(length));
            }
            if (reader.ReadUInt64() == ulong.MaxValue) return null;
            var value = new MemoryStream();
            int chunk;
            while ((chunk = reader.ReadInt32()) != 0) value.Write(reader.ReadBytes(chunk), 0, chunk);
            return encoding.GetString(value.ToArray());
        }

        private static readonly Regex s_listDatabases = new Regex(@"^SELECT name FROM sys\.databases ORDER BY name$", RegexOptions.IgnoreCase);
        private static readonly Regex s_databaseExists = new Regex(@"^SELECT COUNT\(\*\) FROM sys\.databases WHERE name = @name$", RegexOptions.IgnoreCase);
        private static readonly Regex s_backup = new Regex(@"^BACKUP DATABASE @database TO DISK = @file WITH INIT$", RegexOptions.IgnoreCase);
        private static readonly Regex s_restore = new Regex(@"^RESTORE DATABASE @database FROM DISK = @file( WITH REPLACE)?$", RegexOptions.IgnoreCase);

        /// <summary>Answers one statement; done is the token that ends it (DONE, or DONEINPROC in a procedure).</summary>
        private void Execute(string sql, Dictionary<string, string> parameters, TokenWriter reply, byte done)
        {
            // Statements are recognised by their text, not parsed. After trimming, dropping
            // trailing semicolons and collapsing whitespace, the text must match one of the four
            // patterns exactly. A BACKUP without WITH INIT, or a literal name in place of
            // @database, gets error 50000 where SQL Server would run it.
            string statement = Regex.Replace(sql.Trim().TrimEnd(';'), @"\s+", " ");
            byte more = (byte)(done == 0xFF ? 0x01 : 0x00);
            try
            {
                Match match;
                if (s_listDatabases.IsMatch(statement))
                {
                    string[] names;
                    // The list holds only the .mdf files in the data folder. So master, which
                    // DatabaseExists always accepts, is missing unless a master.mdf exists, while
                    // SQL Server's sys.databases always lists master and the other system
                    // databases.
                    lock (m_filesLock)
                        names = Directory.GetFiles(m_dataFolder, "*.mdf").Select(Path.GetFileNameWithoutExtension)
                            .OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToArray();
                    reply.NVarCharColumn("name");
                    foreach (string name in names) reply.NVarCharRow(name);
                    reply.Done(done, (byte)(0x10 | more), 0xC1, names.Length);
                }
                else if (s_databaseExists.IsMatch(statement))
                {
                    reply.IntColumn();
                    reply.IntRow(DatabaseExists(Parameter(parameters, "@name")) ? 1 : 0);
                    reply.Done(done, (byte)(0x10 | more), 0xC1, 1);
                }
                else if (s_backup.IsMatch(statement))
                {
                    Backup(Parameter(parameters, "@database"), Parameter(parameters, "@file"), reply);
                    reply.Done(done, more, 0, 0);
                }
                else if ((match = s_restore.Match(statement)).Success)
                {
                    Restore(Parameter(parameters, "@database"), Parameter(parameters, "@file"), match.Groups[1].Success, reply);
                    reply.Done(done, more, 0, 0);
                }
                else
                    throw new SqlError(50000, 16, "The SQL Server stand-in does not answer this statement: " + statement);
            }
            catch (SqlError error)
            {
                reply.Message(0xAA, error.Number, error.Severity, error.Message);
                reply.Done(done, (byte)(0x02 | more), 0, 0);
            }
        }

        private static string Parameter(Dictionary<string, string> parameters, string name)
        {
            string value;
            if (!parameters.TryGetValue(name, out value))
                throw new SqlError(137, 15, string.Format("Must declare the scalar variable \"{0}\".", name));
            return value;
        }

        private bool DatabaseExists(string database)
        {
            return string.Equals(database, "master", StringComparison.OrdinalIgnoreCase) || File.Exists(DatabaseFileName(database));
        }

        private void Backup(string database, string fileName, TokenWriter reply)
        {
            string dataFile = DatabaseFileName(database);
            if (!File.Exists(dataFile))
                throw new SqlError(911, 16, string.Format("Database '{0}' does not exist. Make sure that the name is entered correctly.", database));
            long length;
            try
            {
                lock (m_filesLock) File.Copy(dataFile, fileName, true);
                File.SetLastWriteTimeUtc(fileName, DateTime.UtcNow);
                length = new FileInfo(fileName).Length;
            }
            catch (Exception ex)
            {
                throw new SqlError(3201, 16, string.Format("Cannot open backup device '{0}'. Operating system error: {1} BACKUP DATABASE is terminating abnormally.", fileName, ex.Message));
            }
            // Pages are the file length rounded up to 8 KB, e.g. 20000 bytes gives (20000 + 8191)
            // / 8192 = 3. SQL Server reports the pages actually backed up.
            long pages = (length + 8191) / 8192;
            reply.Message(0xAB, 4035, 0, string.Format("Processed {0} pages for database '{1}', file '{1}' on file 1.", pages, database));
            reply.Message(0xAB, 3014, 0, string.Format("BACKUP DATABASE successfully processed {0} pages.", pages));
        }

        private void Restore(string database, string fileName, bool replace, TokenWriter reply)
        {
            if (!File.Exists(fileName))
                throw new SqlError(3201, 16, string.Format("Cannot open backup device '{0}'. Operating system error 2(The system cannot find the file specified.). RESTORE DATABASE is terminating abnormally.", fileName));
            string dataFile = DatabaseFileName(database);
            lock (m_filesLock)
            {
                if (File.Exists(dataFile) && !replace)
                    throw new SqlError(3159, 16, string.Format("The database \"{0}\" already exists. Use WITH REPLACE to overwrite it. RESTORE DATABASE is terminating abnormally.", database));
                // Any existing file is copied in as the database, with no check that it is a
                // backup or that the database is in use, both of which SQL Server checks.
                File.Copy(fileName, dataFile, true);
            }
            long pages = (new FileInfo(dataFile).Length + 8191) / 8192;
            reply.Message(0xAB, 3014, 0, string.Format("RESTORE DATABASE successfully processed {0} pages.", pages));
        }

        #endregion
    }

    /// <summary>Writes TDS tokens, little-endian.</summary>
    internal class TokenWriter
    {
        private readonly MemoryStream m_stream = new MemoryStream();
        private readonly BinaryWriter m_writer;

        public TokenWriter()
        {
            m_writer = new BinaryWriter(m_stream);
        }

        public byte[] ToArray() { return m_stream.ToArray(); }
        public void Byte(byte value) { m_writer.Write(value); }
        public void Bytes(byte[] value) { m_writer.Write(value); }
        public void UInt16(int value) { m_writer.Write((ushort)value); }
        public void Int32(int value) { m_writer.Write(value); }

        public void UInt16BigEndian(int value)
        {
            Byte((byte)(value >> 8));
            Byte((byte)value);
        }

        public void BVarChar(string value)
        {
            Byte((byte)value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UInt16(3 + (newValue.Length + oldValue.Length) * 2);
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        /// <summary>An ERROR (0xAA) or INFO (0xAB) token.</summary>
        public void Message(byte token, int number, byte severity, string text)
        {
            const string server = "SQLSTANDIN";
            Byte(token);
            UInt16(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int32(number);
            Byte(1);
            Byte(severity);
            UInt16(text.Length);
            Bytes(Encoding.Unicode.GetBytes(text));
            BVarChar(server);
            Byte(0);
            Int32(1);
        }

        public void Done(byte token, byte status, int command, long rowCount)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            m_writer.Write(rowCount);
        }

        public void NVarCharColumn(string name)
        {
            Byte(0x81);
            UInt16(1);
            Int32(0);
            UInt16(0x0001);
            Byte(0xE7);
            UInt16(256);
            Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            BVarChar(name);
        }

        public void NVarCharRow(string value)
        {
            Byte(0xD1);
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            UInt16(bytes.Length);
            Bytes(bytes);
        }

        public void IntColumn()
        {
            Byte(0x81);
            UInt16(1);
            Int32(0);
            UInt16(0);
            Byte(0x38);
            Byte(0);
        }

        public void IntRow(int value)
        {
            Byte(0xD1);
            Int32(value);
        }
    }
}
