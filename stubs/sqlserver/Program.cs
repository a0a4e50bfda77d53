/*
 * Stand-in for Microsoft SQL Server (stubs/sqlserver): a small TDS 7.4 server on 127.0.0.1 that the
 * System.Data.SqlClient of Mono connects to, handing every request on to MariaDB through
 * MySqlConnector. PRELOGIN is answered without encryption; LOGIN7 opens a MariaDB connection with
 * the login's user, password and database. An RPC naming a stored procedure becomes a CALL with the
 * caller's parameters matched by name (without case and without the @; one left out arrives as
 * NULL); sp_executesql runs its text with its parameters bound; a SQL batch runs as it is. Result
 * sets, output parameters and row counts go back as TDS tokens; a MariaDB error goes back as a SQL
 * error with its message, a deadlock as 1205 and a lock-wait timeout as 1222.
 * Settings (environment, from stack.env): SAM_HOST, SAM_SQL_PORT, SAM_MARIADB_PORT, SAM_DB_NAME.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main()
        {
            string host = Env("SAM_HOST", "127.0.0.1");
            int port = int.Parse(Env("SAM_SQL_PORT", "1433"));
            var listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on {0}:{1}, MariaDB on {0}:{2}", host, port, Env("SAM_MARIADB_PORT", "3306"));
            int spid = 51;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var session = new Session(client, spid++);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }

        public static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) is string v && v != "" ? v : fallback;
    }

    /// <summary>One client connection: its TDS stream and its MariaDB connection.</summary>
    sealed class Session
    {
        const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF, Error = 0xAA,
            LoginAck = 0xAD, EnvChange = 0xE3, ReturnStatus = 0x79, ReturnValue = 0xAC;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        const ushort CmdSelect = 0xC1, CmdExecute = 0xE0;
        const ushort ProcIdExecuteSql = 10;

        readonly TcpClient client;
        readonly TdsStream tds;
        readonly int spid;
        MySqlConnection db;
        string connectionString;

        public Session(TcpClient client, int spid)
        {
            this.client = client;
            this.spid = spid;
            tds = new TdsStream(client.GetStream());
        }

        /// <summary>A parameter of an RPC request.</summary>
        sealed class RpcParam
        {
            public string Name;
            public bool Output;
            public TdsType Type;
            public object Value;
        }

        /// <summary>An error to hand back as an ERROR token.</summary>
        sealed class SqlError : Exception
        {
            public readonly int Number;
            public SqlError(int number, string message) : base(message) { Number = number; }
        }

        public void Run()
        {
            try
            {
                while (tds.ReadMessage(out byte type, out byte[] body))
                {
                    switch (type)
                    {
                        case TdsStream.PreLogin: ReplyPreLogin(); break;
                        case TdsStream.Login7: if (!Login(body)) return; break;
                        case TdsStream.Batch: RunBatch(body); break;
                        case TdsStream.Rpc: RunRpc(body); break;
                        case TdsStream.Attention:
                            {
                                var w = new TdsWriter();
                                WriteDone(w, Done, DoneAttn, 0, 0);
                                tds.WriteMessage(TdsStream.Reply, w.ToArray());
                                break;
                            }
                        default:
                            {
                                var w = new TdsWriter();
                                WriteError(w, 50000, "TDS message type 0x" + type.ToString("X2") + " is not supported by the stand-in");
                                WriteDone(w, Done, DoneError, 0, 0);
                                tds.WriteMessage(TdsStream.Reply, w.ToArray());
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("spid {0}: connection ended: {1}", spid, ex.Message);
            }
            finally
            {
                db?.Dispose();
                client.Close();
            }
        }

        void ReplyPreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), terminator, then the data.
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var w = new TdsWriter();
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Byte((byte)i);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(data[i].Length >> 8)); w.Byte((byte)data[i].Length);
                offset += data[i].Length;
            }
            w.Byte(0xFF);
            foreach (var d in data) w.Bytes(d);
            tds.WriteMessage(TdsStream.Reply, w.ToArray());
        }

        bool Login(byte[] body)
        {
            var r = new TdsReader(body);
            int packetSize = BitConverter.ToInt32(body, 8);
            string Field(int at, bool password = false)
            {
                int ib = BitConverter.ToUInt16(body, at), cch = BitConverter.ToUInt16(body, at + 2);
                var bytes = new byte[cch * 2];
                Buffer.BlockCopy(body, ib, bytes, 0, bytes.Length);
                if (password)
                    for (int i = 0; i < bytes.Length; i++) { int b = bytes[i] ^ 0xA5; bytes[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF); }
                return Encoding.Unicode.GetString(bytes);
            }
            string user = Field(40), password = Field(44, true), database = Field(68);
            if (database == "") database = Program.Env("SAM_DB_NAME", "sam");

            var csb = new MySqlConnectionStringBuilder
            {
                Server = Program.Env("SAM_HOST", "127.0.0.1"),
                Port = uint.Parse(Program.Env("SAM_MARIADB_PORT", "3306")),
                UserID = user,
                Password = password,
                Database = database,
                AllowUserVariables = true,
                GuidFormat = MySqlGuidFormat.None,
                ConvertZeroDateTime = true,
                Pooling = false,
                CharacterSet = "utf8mb4",
            };
            connectionString = csb.ConnectionString;
            var w = new TdsWriter();
            try
            {
                db = new MySqlConnection(connectionString);
                db.Open();
            }
            catch (Exception ex)
            {
                Console.WriteLine("spid {0}: login of '{1}' failed: {2}", spid, user, ex.Message);
                WriteError(w, 18456, "Login failed for user '" + user + "'. " + ex.Message, 14);
                WriteDone(w, Done, DoneError, 0, 0);
                tds.WriteMessage(TdsStream.Reply, w.ToArray());
                return false;
            }

            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            WriteEnvChange(w, 1, database, "master");
            WriteEnvChange(w, 2, "us_english", "");
            w.Byte(EnvChange); w.UShort(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(TdsType.DefaultCollation); w.Byte(0);
            WriteEnvChange(w, 4, packetSize.ToString(), "4096");
            string progName = "MariaDB stand-in";
            w.Byte(LoginAck); w.UShort(1 + 4 + 1 + progName.Length * 2 + 4);
            w.Byte(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar(progName);
            w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            WriteDone(w, Done, 0, 0, 0);
            tds.WriteMessage(TdsStream.Reply, w.ToArray());
            tds.PacketSize = packetSize;
            return true;
        }

        static void WriteEnvChange(TdsWriter w, byte type, string newValue, string oldValue)
        {
            w.Byte(EnvChange); w.UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue);
        }

        static void WriteDone(TdsWriter w, byte token, ushort status, ushort curCmd, long rows)
        {
            w.Byte(token); w.UShort(status); w.UShort(curCmd); w.Long(rows);
        }

        static void WriteError(TdsWriter w, int number, string message, byte severity = 16)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            string server = "stand-in";
            w.Byte(Error);
            w.UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            w.Int(number); w.Byte(1); w.Byte(severity); w.USVarChar(message); w.BVarChar(server); w.BVarChar(""); w.Int(1);
        }

        /// <summary>SQL Server's numbers for MariaDB's deadlock and lock-wait timeout; 50000 for the rest.</summary>
        static SqlError Translate(Exception ex)
        {
            if (ex is SqlError e) return e;
            if (ex is MySqlException m)
            {
                if (m.Number == 1213) return new SqlError(1205, m.Message);
                if (m.Number == 1205) return new SqlError(1222, m.Message);
                return new SqlError(50000, m.Message);
            }
            return new SqlError(50000, ex.Message);
        }

        void EnsureOpen()
        {
            if (db.State != ConnectionState.Open)
            {
                db.Dispose();
                db = new MySqlConnection(connectionString);
                db.Open();
            }
        }

        static int SkipAllHeaders(byte[] body) => body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;

        void RunBatch(byte[] body)
        {
            int start = SkipAllHeaders(body);
            string text = Encoding.Unicode.GetString(body, start, body.Length - start);
            var w = new TdsWriter();
            try
            {
                EnsureOpen();
                using var cmd = new MySqlCommand(text, db);
                using var rd = cmd.ExecuteReader();
                WriteResults(w, rd, Done);
                int affected = rd.RecordsAffected;
                WriteDone(w, Done, affected >= 0 ? DoneCount : (ushort)0, CmdExecute, Math.Max(affected, 0));
            }
            catch (Exception ex)
            {
                var e = Translate(ex);
                Console.WriteLine("spid {0}: batch failed: {1}", spid, e.Message);
                w = new TdsWriter();
                WriteError(w, e.Number, e.Message);
                WriteDone(w, Done, DoneError, 0, 0);
            }
            tds.WriteMessage(TdsStream.Reply, w.ToArray());
        }

        void RunRpc(byte[] body)
        {
            var r = new TdsReader(body, SkipAllHeaders(body));
            var reply = new TdsWriter();
            while (!r.AtEnd)
            {
                string procName = null;
                int nameLength = r.UShort();
                int procId = 0;
                if (nameLength == 0xFFFF) procId = r.UShort(); else procName = r.Unicode(nameLength);
                r.UShort(); // option flags
                var parameters = new List<RpcParam>();
                while (!r.AtEnd && r.Data[r.Pos] != 0xFF && r.Data[r.Pos] != 0xFE)
                {
                    var p = new RpcParam { Name = r.BVarChar() };
                    p.Output = (r.Byte() & 0x01) != 0;
                    p.Type = TdsType.Read(r);
                    p.Value = p.Type.ReadValue(r);
                    parameters.Add(p);
                }
                if (!r.AtEnd) r.Byte(); // batch separator before the next RPC
                bool last = r.AtEnd;

                var w = new TdsWriter();
                try
                {
                    EnsureOpen();
                    if (procId == ProcIdExecuteSql || string.Equals(procName, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                        ExecuteSql(w, parameters, last);
                    else if (procName != null)
                        CallProcedure(w, procName, parameters, last);
                    else
                        throw new SqlError(50000, "RPC procedure id " + procId + " is not supported by the stand-in");
                }
                catch (Exception ex)
                {
                    var e = Translate(ex);
                    Console.WriteLine("spid {0}: {1} failed: {2}", spid, procName ?? "procedure " + procId, e.Message);
                    w = new TdsWriter();
                    WriteError(w, e.Number, e.Message);
                    WriteDone(w, DoneProc, (ushort)(DoneError | (last ? 0 : DoneMore)), CmdExecute, 0);
                }
                reply.Bytes(w.ToArray());
            }
            tds.WriteMessage(TdsStream.Reply, reply.ToArray());
        }

        /// <summary>sp_executesql: the first parameter is the text, the second the declarations, the rest are bound by name.</summary>
        void ExecuteSql(TdsWriter w, List<RpcParam> parameters, bool last)
        {
            if (parameters.Count == 0 || !(parameters[0].Value is string text))
                throw new SqlError(50000, "sp_executesql needs the statement as its first parameter");
            using var cmd = new MySqlCommand(text, db);
            foreach (var p in parameters.Skip(2))
                cmd.Parameters.AddWithValue(p.Name.StartsWith("@") ? p.Name : "@" + p.Name, p.Value);
            int affected;
            using (var rd = cmd.ExecuteReader())
            {
                WriteResults(w, rd, DoneInProc);
                affected = rd.RecordsAffected;
            }
            w.Byte(ReturnStatus); w.Int(0);
            WriteDone(w, DoneProc, (ushort)((affected >= 0 ? DoneCount : 0) | (last ? 0 : DoneMore)), CmdExecute, Math.Max(affected, 0));
        }

        /// <summary>A stored procedure: CALL with the caller's parameters matched by name to the procedure's.</summary>
        void CallProcedure(TdsWriter w, string procName, List<RpcParam> parameters, bool last)
        {
            string name = procName.Split('.').Last().Trim('[', ']', '"', '`');
            var defs = new List<(string Name, string Mode)>();
            using (var cmd = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND PARAMETER_NAME IS NOT NULL " +
                "ORDER BY ORDINAL_POSITION", db))
            {
                cmd.Parameters.AddWithValue("@name", name);
                using var rd = cmd.ExecuteReader();
                while (rd.Read()) defs.Add((rd.GetString(0), rd.GetString(1)));
            }

            // Which caller parameter goes to which procedure parameter.
            var given = new RpcParam[defs.Count];
            var slotOf = new Dictionary<RpcParam, int>();
            for (int i = 0; i < parameters.Count; i++)
            {
                var p = parameters[i];
                string bare = p.Name.TrimStart('@');
                int slot = bare == "" ? i : defs.FindIndex(d => string.Equals(d.Name, bare, StringComparison.OrdinalIgnoreCase));
                if (slot < 0 || slot >= defs.Count)
                    throw new SqlError(8145, p.Name + " is not a parameter for procedure " + name + ".");
                given[slot] = p;
                slotOf[p] = slot;
            }

            var args = new List<string>();
            var outVars = new List<int>();
            using (var cmd = new MySqlCommand("", db))
            {
                var pre = new StringBuilder();
                for (int i = 0; i < defs.Count; i++)
                {
                    object value = given[i]?.Value ?? DBNull.Value;
                    if (defs[i].Mode == "IN")
                    {
                        args.Add("@p" + i);
                        cmd.Parameters.AddWithValue("@p" + i, value);
                        continue;
                    }
                    args.Add("@__o" + i);
                    outVars.Add(i);
                    if (defs[i].Mode == "INOUT") { pre.Append("SET @__o" + i + " = @p" + i + "; "); cmd.Parameters.AddWithValue("@p" + i, value); }
                    else pre.Append("SET @__o" + i + " = NULL; ");
                }
                if (pre.Length > 0)
                {
                    cmd.CommandText = pre.ToString();
                    cmd.ExecuteNonQuery();
                }
                cmd.CommandText = "CALL `" + name.Replace("`", "``") + "`(" + string.Join(", ", args) + ")";
                int affected;
                using (var rd = cmd.ExecuteReader())
                {
                    WriteResults(w, rd, DoneInProc);
                    affected = rd.RecordsAffected;
                }

                var outValues = new Dictionary<int, object>();
                if (outVars.Count > 0)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT " + string.Join(", ", outVars.Select(i => "@__o" + i));
                    using var rd = cmd.ExecuteReader();
                    rd.Read();
                    for (int k = 0; k < outVars.Count; k++) outValues[outVars[k]] = rd.GetValue(k);
                }

                w.Byte(ReturnStatus); w.Int(0);
                for (int i = 0; i < parameters.Count; i++)
                {
                    var p = parameters[i];
                    if (!p.Output) continue;
                    object value = outValues.TryGetValue(slotOf[p], out var v) ? v : p.Value;
                    w.Byte(ReturnValue); w.UShort(i); w.BVarChar(p.Name); w.Byte(0x01); w.UInt(0); w.UShort(0x0001);
                    p.Type.Write(w);
                    p.Type.WriteValue(w, value);
                }
                WriteDone(w, DoneProc, (ushort)((affected >= 0 ? DoneCount : 0) | (last ? 0 : DoneMore)), CmdExecute, Math.Max(affected, 0));
            }
        }

        /// <summary>Every result set of the reader: column metadata, rows, and a done token with its row count.</summary>
        static void WriteResults(TdsWriter w, MySqlDataReader rd, byte doneToken)
        {
            do
            {
                if (rd.FieldCount == 0) continue;
                var schema = rd.GetColumnSchema();
                var types = new TdsType[rd.FieldCount];
                w.Byte(ColMetadata); w.UShort(types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = TdsType.ForClr(rd.GetFieldType(i), schema[i].NumericScale ?? 0);
                    w.UInt(0); w.UShort(0x0001);
                    types[i].Write(w);
                    string column = rd.GetName(i);
                    w.BVarChar(column.Length > 128 ? column.Substring(0, 128) : column);
                }
                long rows = 0;
                while (rd.Read())
                {
                    w.Byte(Row);
                    for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, rd.IsDBNull(i) ? null : rd.GetValue(i));
                    rows++;
                }
                WriteDone(w, doneToken, DoneMore | DoneCount, CmdSelect, rows);
            } while (rd.NextResult());
        }
    }
}
