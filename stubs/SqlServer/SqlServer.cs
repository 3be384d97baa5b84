// Stand-in for SQL Server, which does not run on these machines. A small TCP server that speaks the part of
// TDS 7.4 that Mono's System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batch, RPC
// sp_executesql, transaction manager requests) and holds its tables in memory. It evaluates CREATE TABLE,
// INSERT ... VALUES and SELECT col, ... FROM table [WHERE col = value | col IN (value, ...)]; NVARCHAR and
// BIT columns. The .sql files named at its start run first.
// Usage: mono SqlServer.exe <port> [script.sql ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServer
{
    public class Server
    {
        private class Table
        {
            public List<string> Columns = new List<string>();
            public List<bool> IsBit = new List<bool>();
            public List<object[]> Rows = new List<object[]>();

            public Table Copy()
            {
                return new Table { Columns = Columns, IsBit = IsBit, Rows = Rows.Select(r => (object[])r.Clone()).ToList() };
            }
        }

        private class SqlError : Exception
        {
            public readonly int Number;

            public SqlError(int number, string message) : base(message)
            {
                Number = number;
            }
        }

        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private const int PacketSize = 4096;
        private Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        private readonly TcpListener listener;

        public Server(int port, params string[] scripts)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            foreach (string script in scripts)
            {
                foreach (string statement in Statements(File.ReadAllText(script)))
                {
                    Execute(Tokens(statement), new Dictionary<string, object>());
                }
            }
        }

        public static void Main(string[] args)
        {
            new Server(int.Parse(args[0]), args.Skip(1).ToArray()).Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            Dictionary<string, Table> snapshot = null;
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    while (true)
                    {
                        byte[] payload = ReadMessage(stream, out byte type);
                        if (payload == null)
                        {
                            return;
                        }
                        var reply = new Writer();
                        var reader = new Reader(payload);
                        switch (type)
                        {
                            case 0x12: // PRELOGIN: VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS
                                reply.Bytes(0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF);
                                reply.Bytes(15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0);
                                break;
                            case 0x10: // LOGIN7
                                reply.Token(0xAD, t => t.Bytes(1, 0x74, 0, 0, 4).BVarChar("Stand-in SQL Server").Bytes(15, 0, 0, 0));
                                reply.Token(0xE3, t => t.Bytes(4).BVarChar(PacketSize.ToString()).BVarChar(PacketSize.ToString()));
                                reply.Token(0xE3, t => t.Bytes(7, 5).Bytes(Collation).Bytes(0));
                                reply.Done(0xFD, 0, 0, 0);
                                break;
                            case 0x01: // SQL batch
                                reader.SkipAllHeaders();
                                Run(reply, reader.Utf16(payload.Length - reader.Position), new Dictionary<string, object>(), false);
                                break;
                            case 0x03: // RPC: sp_executesql with the statement, the declarations and the named parameters
                                reader.SkipAllHeaders();
                                var parameters = reader.RpcParameters();
                                Run(reply, (string)parameters[0].Value, parameters.Skip(2).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase), true);
                                break;
                            case 0x0E: // transaction manager: 5 begin, 7 commit, 8 rollback
                                reader.SkipAllHeaders();
                                int request = reader.UInt16();
                                byte[] descriptor = BitConverter.GetBytes(client.GetHashCode() + 1L);
                                if (request == 5)
                                {
                                    lock (this)
                                    {
                                        snapshot = tables.ToDictionary(t => t.Key, t => t.Value.Copy(), StringComparer.OrdinalIgnoreCase);
                                    }
                                    reply.Token(0xE3, t => t.Bytes(8, 8).Bytes(descriptor).Bytes(0));
                                }
                                else
                                {
                                    lock (this)
                                    {
                                        if (request == 8 && snapshot != null)
                                        {
                                            tables = snapshot;
                                        }
                                    }
                                    snapshot = null;
                                    reply.Token(0xE3, t => t.Bytes((byte)(request == 7 ? 9 : 10), 0, 8).Bytes(descriptor));
                                }
                                reply.Done(0xFD, 0, 0, 0);
                                break;
                            default: // attention and anything else
                                reply.Done(0xFD, 0x20, 0, 0);
                                break;
                        }
                        WriteMessage(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            type = 0;
            var message = new MemoryStream();
            while (true)
            {
                byte[] header = Stubs.Framing.ReadExactly(stream, 8);
                if (header == null)
                {
                    return null;
                }
                type = header[0];
                byte[] body = Stubs.Framing.ReadExactly(stream, ((header[2] << 8) | header[3]) - 8);
                if (body == null)
                {
                    return null;
                }
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return message.ToArray();
                }
            }
        }

        /// <summary>Sends a tabular result (type 4) in packets of at most the negotiated size.</summary>
        private static void WriteMessage(Stream stream, byte[] payload)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int length = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + length == payload.Length;
                stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 }, 0, 8);
                stream.Write(payload, offset, length);
                offset += length;
            } while (offset < payload.Length);
        }

        /// <summary>Executes each statement of the batch and writes its result, or the error that ends the batch.</summary>
        private void Run(Writer reply, string sql, Dictionary<string, object> parameters, bool rpc)
        {
            byte done = (byte)(rpc ? 0xFF : 0xFD);
            List<string> statements = Statements(sql).ToList();
            for (int i = 0; i < statements.Count; i++)
            {
                int more = i < statements.Count - 1 ? 1 : 0;
                try
                {
                    Table result;
                    int count;
                    lock (this)
                    {
                        result = Execute(Tokens(statements[i]), parameters);
                        count = result == null ? 0 : result.Rows.Count;
                    }
                    if (result != null && result.Columns.Count > 0)
                    {
                        reply.Columns(result);
                        foreach (object[] row in result.Rows)
                        {
                            reply.Row(result, row);
                        }
                        reply.Done(done, 0x10 | more, 0xC1, count);
                    }
                    else
                    {
                        reply.Done(done, (result == null ? 0 : 0x10) | more, 0xC3, count);
                    }
                }
                catch (SqlError e)
                {
                    reply.Token(0xAA, t => t.Int32(e.Number).Bytes(1, 16).UsVarChar(e.Message).BVarChar("stand-in").BVarChar("").Int32(1));
                    reply.Done(done, 0x02, 0, 0);
                    break;
                }
            }
            if (rpc)
            {
                reply.Bytes(0x79).Int32(0);
                reply.Done(0xFE, 0, 0, 0);
            }
        }

        private static IEnumerable<string> Statements(string sql)
        {
            // split at each ';' outside a string literal
            return Regex.Matches(Regex.Replace(sql, "--[^\n]*", ""), "(?:'(?:[^']|'')*'|[^;'])+").Cast<Match>()
                .Select(m => m.Value).Where(s => s.Trim() != "");
        }

        private static List<string> Tokens(string statement)
        {
            return Regex.Matches(statement, @"N?'(?:[^']|'')*'|\[[^\]]*\]|@\w+|[A-Za-z_][\w$#]*|-?\d+(?:\.\d+)?|\S")
                .Cast<Match>().Select(m => m.Value).ToList();
        }

        /// <summary>A SELECT's result, an INSERT's rows (no columns), or null for CREATE TABLE.</summary>
        private Table Execute(List<string> t, Dictionary<string, object> parameters)
        {
            string keyword = t[0].ToUpperInvariant();
            int pos = 1;
            if (keyword == "CREATE" && Upper(t, 1) == "TABLE")
            {
                string name = Name(t[2]);
                if (tables.ContainsKey(name))
                {
                    throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
                }
                var table = new Table();
                pos = 4; // after the name and '('
                while (pos < t.Count && t[pos] != ")")
                {
                    table.Columns.Add(Name(t[pos]));
                    table.IsBit.Add(Upper(t, pos + 1) == "BIT");
                    for (int depth = 0; pos < t.Count && !(depth == 0 && (t[pos] == "," || t[pos] == ")")); pos++)
                    {
                        depth += t[pos] == "(" ? 1 : t[pos] == ")" ? -1 : 0;
                    }
                    pos += t[pos] == "," ? 1 : 0;
                }
                tables[name] = table;
                return null;
            }
            if (keyword == "INSERT")
            {
                pos += Upper(t, 1) == "INTO" ? 1 : 0;
                Table table = Find(t[pos]);
                List<string> columns = List(t, ref pos, s => Name(s));
                int[] index = columns.Select(c => Column(table, c)).ToArray();
                var inserted = new Table();
                if (Upper(t, pos) != "VALUES")
                {
                    throw new SqlError(102, "Incorrect syntax near '" + t[pos] + "'.");
                }
                do
                {
                    List<object> values = List(t, ref pos, s => Value(s, parameters));
                    if (values.Count != index.Length)
                    {
                        throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
                    }
                    object[] row = new object[table.Columns.Count];
                    for (int i = 0; i < index.Length; i++)
                    {
                        row[index[i]] = table.IsBit[index[i]] && values[i] != null ? (object)Bit(values[i]) : values[i]?.ToString();
                    }
                    inserted.Rows.Add(row);
                } while (pos < t.Count && t[pos] == ",");
                table.Rows.AddRange(inserted.Rows);
                return inserted;
            }
            if (keyword == "SELECT")
            {
                int from = t.FindIndex(s => s.ToUpperInvariant() == "FROM");
                if (from < 0)
                {
                    throw new SqlError(102, "Incorrect syntax: SELECT without FROM.");
                }
                Table table = Find(t[from + 1]);
                List<int> selected = t[1] == "*" ? Enumerable.Range(0, table.Columns.Count).ToList()
                    : t.Skip(1).Take(from - 1).Where(s => s != ",").Select(s => Column(table, Name(s))).ToList();
                IEnumerable<object[]> rows = table.Rows;
                if (Upper(t, from + 2) == "WHERE")
                {
                    int column = Column(table, Name(t[from + 3]));
                    pos = from + 4;
                    List<object> values = Upper(t, pos) == "IN" ? List(t, ref pos, s => Value(s, parameters))
                        : t[pos] == "=" ? new List<object> { Value(t[pos + 1], parameters) } : null;
                    if (values == null)
                    {
                        throw new SqlError(102, "Incorrect syntax near '" + t[pos] + "'.");
                    }
                    rows = rows.Where(r => values.Any(v => string.Equals(Text(r[column]), Text(v), StringComparison.OrdinalIgnoreCase)));
                }
                return new Table
                {
                    Columns = selected.Select(i => table.Columns[i]).ToList(),
                    IsBit = selected.Select(i => table.IsBit[i]).ToList(),
                    Rows = rows.Select(r => selected.Select(i => r[i]).ToArray()).ToList(),
                };
            }
            throw new SqlError(102, "Incorrect syntax near '" + t[0] + "'.");
        }

        /// <summary>The items of a parenthesized, comma-separated list that starts after pos; pos ends after ')'.</summary>
        private static List<T> List<T>(List<string> t, ref int pos, Func<string, T> item)
        {
            var items = new List<T>();
            if (pos + 1 >= t.Count || t[pos + 1] != "(")
            {
                throw new SqlError(102, "Incorrect syntax: '(' expected.");
            }
            for (pos += 2; pos < t.Count && t[pos] != ")"; pos++)
            {
                if (t[pos] != ",")
                {
                    items.Add(item(t[pos]));
                }
            }
            pos++;
            return items;
        }

        private static string Upper(List<string> t, int pos)
        {
            return pos < t.Count ? t[pos].ToUpperInvariant() : "";
        }

        private static string Name(string token)
        {
            return token.Trim('[', ']');
        }

        private Table Find(string token)
        {
            if (!tables.TryGetValue(Name(token), out Table table))
            {
                throw new SqlError(208, "Invalid object name '" + Name(token) + "'.");
            }
            return table;
        }

        private static int Column(Table table, string name)
        {
            int index = table.Columns.FindIndex(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                throw new SqlError(207, "Invalid column name '" + name + "'.");
            }
            return index;
        }

        private static object Value(string token, Dictionary<string, object> parameters)
        {
            if (token.StartsWith("@"))
            {
                if (!parameters.TryGetValue(token, out object value))
                {
                    throw new SqlError(137, "Must declare the scalar variable \"" + token + "\".");
                }
                return value;
            }
            if (token.ToUpperInvariant() == "NULL")
            {
                return null;
            }
            int quote = token.IndexOf('\'');
            return quote < 0 ? token : token.Substring(quote + 1, token.Length - quote - 2).Replace("''", "'");
        }

        private static bool Bit(object value)
        {
            return value is bool b ? b : Text(value) == "1" || string.Equals(Text(value), "true", StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(object value)
        {
            return value is bool b ? (b ? "1" : "0") : value?.ToString();
        }

        /// <summary>Builds a TDS token stream.</summary>
        private class Writer
        {
            private readonly List<byte> bytes = new List<byte>();

            public Writer Bytes(params byte[] data)
            {
                bytes.AddRange(data);
                return this;
            }

            public Writer Int32(int value)
            {
                return Bytes(BitConverter.GetBytes(value));
            }

            public Writer BVarChar(string s)
            {
                return Bytes((byte)s.Length).Bytes(Encoding.Unicode.GetBytes(s));
            }

            public Writer UsVarChar(string s)
            {
                return Bytes(BitConverter.GetBytes((ushort)s.Length)).Bytes(Encoding.Unicode.GetBytes(s));
            }

            /// <summary>A token with a 2-byte length before its body.</summary>
            public Writer Token(byte type, Action<Writer> body)
            {
                var inner = new Writer();
                body(inner);
                return Bytes(type).Bytes(BitConverter.GetBytes((ushort)inner.bytes.Count)).Bytes(inner.ToArray());
            }

            public Writer Done(byte type, int status, int command, long count)
            {
                return Bytes(type).Bytes(BitConverter.GetBytes((ushort)status)).Bytes(BitConverter.GetBytes((ushort)command)).Bytes(BitConverter.GetBytes(count));
            }

            public void Columns(Table table)
            {
                Bytes(0x81).Bytes(BitConverter.GetBytes((ushort)table.Columns.Count));
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    Bytes(0, 0, 0, 0, 1, 0); // user type, flags: nullable
                    if (table.IsBit[i])
                    {
                        Bytes(0x68, 1);
                    }
                    else
                    {
                        Bytes(0xE7, 0x40, 0x1F).Bytes(Collation); // NVARCHAR(4000)
                    }
                    BVarChar(table.Columns[i]);
                }
            }

            public void Row(Table table, object[] row)
            {
                Bytes(0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (table.IsBit[i])
                    {
                        Bytes(row[i] == null ? new byte[] { 0 } : new byte[] { 1, (byte)((bool)row[i] ? 1 : 0) });
                    }
                    else
                    {
                        Bytes(row[i] == null ? new byte[] { 0xFF, 0xFF } : BitConverter.GetBytes((ushort)(((string)row[i]).Length * 2)));
                        Bytes(row[i] == null ? new byte[0] : Encoding.Unicode.GetBytes((string)row[i]));
                    }
                }
            }

            public byte[] ToArray()
            {
                return bytes.ToArray();
            }
        }

        /// <summary>Reads a client request.</summary>
        private class Reader
        {
            private readonly byte[] data;
            public int Position;

            public Reader(byte[] data)
            {
                this.data = data;
            }

            public void SkipAllHeaders()
            {
                Position += BitConverter.ToInt32(data, Position);
            }

            public int UInt16()
            {
                Position += 2;
                return BitConverter.ToUInt16(data, Position - 2);
            }

            public string Utf16(int byteCount)
            {
                Position += byteCount;
                return Encoding.Unicode.GetString(data, Position - byteCount, byteCount);
            }

            /// <summary>The RPC's parameters by name, in order: NVARCHAR (also as PLP) and BIT values.</summary>
            public List<KeyValuePair<string, object>> RpcParameters()
            {
                if (UInt16() == 0xFFFF)
                {
                    UInt16(); // the procedure's number: sp_executesql
                }
                else
                {
                    Position -= 2;
                    Utf16(UInt16() * 2);
                }
                UInt16(); // option flags
                var parameters = new List<KeyValuePair<string, object>>();
                while (Position < data.Length)
                {
                    string name = Utf16(data[Position++] * 2);
                    Position++; // status flags
                    byte type = data[Position++];
                    object value;
                    if (type == 0x68 || type == 0x26) // BITN, INTN
                    {
                        Position++;
                        int length = data[Position++];
                        value = length == 0 ? null : type == 0x68 ? (object)(data[Position] != 0) : (length == 4 ? BitConverter.ToInt32(data, Position) : BitConverter.ToInt64(data, Position)).ToString();
                        Position += length;
                    }
                    else if (type == 0xE7 || type == 0xEF) // NVARCHAR, NCHAR
                    {
                        int max = UInt16();
                        Position += 5; // collation
                        value = max == 0xFFFF ? Plp() : ReadNVarChar();
                    }
                    else
                    {
                        throw new IOException("parameter type 0x" + type.ToString("X2") + " is not supported");
                    }
                    parameters.Add(new KeyValuePair<string, object>(name, value));
                }
                return parameters;
            }

            private string ReadNVarChar()
            {
                int length = UInt16();
                return length == 0xFFFF ? null : Utf16(length);
            }

            private string Plp()
            {
                long total = BitConverter.ToInt64(data, Position);
                Position += 8;
                if (total == -1)
                {
                    return null;
                }
                var text = new StringBuilder();
                for (int chunk; (chunk = BitConverter.ToInt32(data, Position)) != 0;)
                {
                    Position += 4;
                    text.Append(Utf16(chunk));
                }
                Position += 4;
                return text.ToString();
            }
        }
    }
}
