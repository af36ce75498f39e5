// Stands in for SQL Server, which can't be had on these machines. Written for this project's own
// tests and example only: a small TDS listener on 127.0.0.1 that System.Data.SqlClient talks to
// (prelogin without TLS, login, RPC sp_executesql, SQL batch, transactions, errors), running the
// tables and procedures of the T-SQL scripts it is given on an in-memory SQLite database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>Arguments: port, then the scripts to load. Runs until killed.</summary>
        public static void Main(string[] args)
        {
            Server server = new Server(args.Skip(1).ToArray());
            int port = server.Start(int.Parse(args[0], CultureInfo.InvariantCulture));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public sealed class Server : IDisposable
    {
        readonly Database _Database = new Database();
        readonly List<TcpClient> _Clients = new List<TcpClient>();
        TcpListener _Listener;
        long _LastTransaction;

        public Server(params string[] scriptPaths)
        {
            foreach (string path in scriptPaths)
            {
                _Database.RunScript(File.ReadAllText(path));
            }
        }

        public int Start(int port)
        {
            _Listener = new TcpListener(IPAddress.Loopback, port);
            _Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)_Listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            _Listener?.Stop();
            lock (_Clients) _Clients.ForEach(c => c.Close());
            _Database.Dispose();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = _Listener.AcceptTcpClient(); } catch (Exception) { return; }
                lock (_Clients) _Clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>One client: reads its messages and answers each one.</summary>
        void Serve(TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            int packetSize = 4096;
            bool inTransaction = false;
            try
            {
                while (true)
                {
                    byte type = 0;
                    MemoryStream message = new MemoryStream();
                    byte[] header = new byte[8];
                    do
                    {
                        stream.ReadExactly(header);
                        byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                        stream.ReadExactly(body);
                        message.Write(body);
                        type = header[0];
                    } while ((header[1] & 0x01) == 0);
                    Reader r = new Reader(message.ToArray());
                    Writer w = new Writer();
                    switch (type)
                    {
                        case 0x12: // PRELOGIN: version, encryption not supported, instance ok, no MARS
                            w.Bytes(0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF);
                            w.Bytes(15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0);
                            break;
                        case 0x10: // LOGIN7
                            // Any login name and password are accepted here, while SQL Server
                            // checks them.
                            int asked = BitConverter.ToInt32(r.Data, 8);
                            int size = asked >= 512 && asked <= 32767 ? asked : 4096;
                            w.Bytes(0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0);
                            string s = size.ToString(CultureInfo.InvariantCulture);
                            w.Bytes(0xE3); w.U16(3 + 4 * s.Length); w.Bytes(4); w.BVarChar(s); w.BVarChar(s);
                            string program = "SQL Server stand-in";
                            w.Bytes(0xAD); w.U16(10 + 2 * program.Length); w.Bytes(1, 0x74, 0, 0, 4);
                            w.BVarChar(program); w.Bytes(15, 0, 0x07, 0xD0);
                            w.Done(0xFD, 0, 0);
                            Send(stream, w, packetSize);
                            packetSize = size;
                            continue;
                        case 0x01: // SQL batch
                            r.Position = r.I32();
                            Answer(w, 0xFD, () => _Database.RunScript(r.Text((r.Data.Length - r.Position) / 2)));
                            break;
                        case 0x03: // RPC
                            r.Position = r.I32();
                            int nameLength = r.U16();
                            string proc = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Text(nameLength);
                            r.U16();
                            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                            List<object> ordered = new List<object>();
                            while (r.Position < r.Data.Length)
                            {
                                string name = r.Text(r.Byte());
                                r.Byte();
                                object value = r.Value();
                                values[name] = value;
                                ordered.Add(value);
                            }
                            // The sp_executesql statement is passed to Exec, so it must itself be
                            // an exec call, unlike SQL Server, which runs any T-SQL given to
                            // sp_executesql.
                            Answer(w, 0xFE, () => proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)
                                ? _Database.Exec((string)ordered[0], values)
                                : _Database.Exec("exec " + proc + " " + string.Join(", ", values.Keys), values));
                            break;
                        case 0x0E: // Transaction manager request: 5 begin, 7 commit, 8 rollback
                            r.Position = r.I32();
                            int request = r.U16();
                            try
                            {
                                if (request == 5) _Database.Begin();
                                else if (request == 7) _Database.Commit();
                                else _Database.Rollback();
                                inTransaction = request == 5;
                                long id = request == 5 ? Interlocked.Increment(ref _LastTransaction) : _LastTransaction;
                                w.Bytes(0xE3, 11, 0, (byte)(request == 5 ? 8 : request == 7 ? 9 : 10));
                                if (request != 5) w.Bytes(0);
                                w.Bytes(8); w.I64(id);
                                if (request == 5) w.Bytes(0);
                                w.Done(0xFD, 0, 0);
                            }
                            catch (Exception e)
                            {
                                w.Error(e.Message);
                                w.Done(0xFD, 0x02, 0);
                            }
                            break;
                        case 0x06: // Attention: acknowledge it
                            // The attention is only acknowledged and nothing is cancelled, because
                            // each request has already run to completion before the next message
                            // is read.
                            w.Done(0xFD, 0x20, 0);
                            break;
                        default:
                            return;
                    }
                    Send(stream, w, packetSize);
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
            finally
            {
                // This rollback acts on the one shared connection, so it also undoes work that
                // other clients did inside the same transaction.
                if (inTransaction)
                {
                    try { _Database.Rollback(); } catch (Exception) { }
                }
                client.Close();
                lock (_Clients) _Clients.Remove(client);
            }
        }

        /// <summary>Writes the result sets of a run, or its error, closed by DONE (batch) or DONEPROC (RPC).</summary>
        static void Answer(Writer w, byte done, Func<List<Result>> run)
        {
            Writer results = new Writer();
            try
            {
                foreach (Result result in run())
                {
                    results.Result(result);
                    results.Done(done == 0xFE ? (byte)0xFF : (byte)0xFD, 0x11, result.Rows.Count);
                }
            }
            catch (Exception e)
            {
                w.Error(e.Message);
                w.Done(done, 0x02, 0);
                return;
            }
            results.WriteTo(w);
            if (done == 0xFE)
            {
                // The return status is always 0, while SQL Server sends the procedure's RETURN
                // value.
                w.Bytes(0x79); w.I32(0);
            }
            w.Done(done, 0, 0);
        }

        static void Send(NetworkStream stream, Writer w, int packetSize)
        {
            byte[] data = w.ToArray();
            byte id = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(packetSize - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 });
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }
    }

    /// <summary>Reads the little-endian TDS values of a client message.</summary>
    sealed class Reader
    {
        public readonly byte[] Data;
        public int Position;

        public Reader(byte[] data) { Data = data; }

        public int Byte() => Data[Position++];
        public int U16() { Position += 2; return BitConverter.ToUInt16(Data, Position - 2); }
        public int I32() { Position += 4; return BitConverter.ToInt32(Data, Position - 4); }
        public string Text(int chars) { Position += 2 * chars; return Encoding.Unicode.GetString(Data, Position - 2 * chars, 2 * chars); }
        byte[] Take(int n) { Position += n; return Data.Skip(Position - n).Take(n).ToArray(); }

        /// <summary>A parameter's TYPE_INFO and value: INTN, BITN, FLTN, DECIMALN/NUMERICN, NVARCHAR (also PLP).</summary>
        public object Value()
        {
            int type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D:
                    Byte();
                    byte[] b = Take(Byte());
                    if (b.Length == 0) return DBNull.Value;
                    if (type == 0x68) return b[0] != 0;
                    if (type == 0x6D) return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                    return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b) : b.Length == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
                case 0x6A: case 0x6C:
                    Byte(); Byte();
                    int scale = Byte(), length = Byte();
                    if (length == 0) return DBNull.Value;
                    bool positive = Byte() == 1;
                    byte[] m = Take(length - 1).Concat(new byte[16]).ToArray();
                    return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), !positive, (byte)scale);
                case 0xE7:
                    int max = U16();
                    Take(5);
                    if (max != 0xFFFF)
                    {
                        int n = U16();
                        return n == 0xFFFF ? DBNull.Value : Text(n / 2);
                    }
                    if (BitConverter.ToUInt64(Take(8)) == ulong.MaxValue) return DBNull.Value;
                    MemoryStream text = new MemoryStream();
                    for (int chunk = I32(); chunk != 0; chunk = I32()) text.Write(Take(chunk));
                    return Encoding.Unicode.GetString(text.ToArray());
            }
            // Parameters of any other type, such as datetime or varbinary, are refused here, while
            // SQL Server accepts them.
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }
    }

    /// <summary>Builds the tokens of an answer.</summary>
    sealed class Writer : MemoryStream
    {
        public void Bytes(params byte[] b) => Write(b);
        public void U16(int v) => Write(BitConverter.GetBytes((ushort)v));
        public void I32(int v) => Write(BitConverter.GetBytes(v));
        public void I64(long v) => Write(BitConverter.GetBytes(v));
        public void BVarChar(string s) { Bytes((byte)s.Length); Write(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, int status, long rows)
        {
            Bytes(token); U16(status); U16(0); I64(rows);
        }

        public void Error(string message)
        {
            string server = "StandIn";
            Bytes(0xAA); U16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            // Every error goes out as number 50000, severity 16 and state 1 from the server name
            // StandIn, whatever failed, while SQL Server sends the specific error number and
            // severity.
            I32(50000); Bytes(1, 16); U16(message.Length); Write(Encoding.Unicode.GetBytes(message));
            BVarChar(server); BVarChar(""); I32(1);
        }

        /// <summary>COLMETADATA and ROW tokens; each column's TDS type comes from its SQL type, else from its values.</summary>
        public void Result(Result result)
        {
            int count = result.Names.Length;
            string[] kinds = new string[count];
            Bytes(0x81); U16(count);
            for (int i = 0; i < count; i++)
            {
                string kind = Kind(result.Types[i]);
                if (kind == null)
                {
                    object first = result.Rows.Select(row => row[i]).FirstOrDefault(v => !(v is DBNull));
                    kind = first is long ? "bigint" : first is double ? "float" : "text";
                }
                kinds[i] = kind;
                I32(0); U16(0x0001);
                switch (kind)
                {
                    case "bit": Bytes(0x68, 1); break;
                    case "tinyint": Bytes(0x26, 1); break;
                    case "smallint": Bytes(0x26, 2); break;
                    case "int": Bytes(0x26, 4); break;
                    case "bigint": Bytes(0x26, 8); break;
                    // decimal, numeric and money columns are sent as an 8-byte float rather than
                    // as the DECIMALN type that SQL Server sends, so clients read them as double.
                    case "float": Bytes(0x6D, 8); break;
                    // date, datetime2 and smalldatetime columns are all sent as 8-byte DATETIME
                    // with its 1/300-second time unit, unlike SQL Server, which sends each column
                    // in its own type.
                    case "datetime": Bytes(0x6F, 8); break;
                    default: Bytes(0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34); break;
                }
                BVarChar(result.Names[i]);
            }
            foreach (object[] row in result.Rows)
            {
                Bytes(0xD1);
                for (int i = 0; i < count; i++)
                {
                    object v = row[i];
                    if (v is DBNull)
                    {
                        if (kinds[i] == "text") I64(-1); else Bytes(0);
                        continue;
                    }
                    switch (kinds[i])
                    {
                        case "bit": Bytes(1, (byte)(Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0 ? 1 : 0)); break;
                        case "tinyint": Bytes(1, Convert.ToByte(v, CultureInfo.InvariantCulture)); break;
                        case "smallint": Bytes(2); Write(BitConverter.GetBytes(Convert.ToInt16(v, CultureInfo.InvariantCulture))); break;
                        case "int": Bytes(4); I32(Convert.ToInt32(v, CultureInfo.InvariantCulture)); break;
                        case "bigint": Bytes(8); I64(Convert.ToInt64(v, CultureInfo.InvariantCulture)); break;
                        case "float": Bytes(8); Write(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture))); break;
                        case "datetime":
                            DateTime d = DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                            Bytes(8); I32((d.Date - new DateTime(1900, 1, 1)).Days);
                            I32((int)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                            break;
                        default:
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            I64(text.Length);
                            if (text.Length > 0) { I32(text.Length); Write(text); }
                            I32(0);
                            break;
                    }
                }
            }
        }

        /// <summary>The TDS kind of a declared SQL type, or null when it has none (goes by value).</summary>
        static string Kind(string type)
        {
            switch (type)
            {
                case "bit": case "tinyint": case "smallint": case "int": case "bigint": return type;
                case "integer": return "bigint";
                case "float": case "real": case "decimal": case "numeric": case "money": case "double": return "float";
                case "datetime": case "datetime2": case "smalldatetime": case "date": return "datetime";
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": return "text";
            }
            return null;
        }
    }
}
