/*
 * Stand-in for Microsoft SQL Server (part of stubs/sqlserver): the TDS 7.4 wire format that the
 * System.Data.SqlClient of Mono speaks. Packets in and out, a reader and a writer for the message
 * bodies, and TdsType, which reads and writes the TYPE_INFO and values of the types the product's
 * code sends and reads.
 */
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Reads and writes whole TDS messages (one or more packets) on a stream.</summary>
    sealed class TdsStream
    {
        public const byte Batch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Transaction = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        readonly Stream stream;
        public int PacketSize = 4096;
        byte packetId;

        public TdsStream(Stream stream) { this.stream = stream; }

        /// <summary>Reads packets up to the end-of-message flag; returns false when the client has gone.</summary>
        public bool ReadMessage(out byte type, out byte[] body)
        {
            var all = new MemoryStream();
            type = 0; body = null;
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8)) return false;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var data = new byte[length - 8];
                if (!ReadExactly(data, data.Length)) return false;
                all.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            body = all.ToArray();
            return true;
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>Sends a message as packets of at most PacketSize bytes.</summary>
        public void WriteMessage(byte type, byte[] body)
        {
            int max = PacketSize - 8, offset = 0;
            do
            {
                int n = Math.Min(max, body.Length - offset);
                bool last = offset + n >= body.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = ++packetId;
                Buffer.BlockCopy(body, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < body.Length);
            stream.Flush();
        }
    }

    /// <summary>Little-endian reader over a message body.</summary>
    sealed class TdsReader
    {
        public readonly byte[] Data;
        public int Pos;
        public TdsReader(byte[] data, int pos = 0) { Data = data; Pos = pos; }
        public bool AtEnd => Pos >= Data.Length;
        public byte Byte() => Data[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(Data, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(Data, Pos); Pos += 4; return v; }
        public uint UInt() { var v = BitConverter.ToUInt32(Data, Pos); Pos += 4; return v; }
        public ulong ULong() { var v = BitConverter.ToUInt64(Data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var v = new byte[n]; Buffer.BlockCopy(Data, Pos, v, 0, n); Pos += n; return v; }
        public string Unicode(int chars) { var v = Encoding.Unicode.GetString(Data, Pos, chars * 2); Pos += chars * 2; return v; }
        public string BVarChar() => Unicode(Byte());
    }

    /// <summary>Little-endian writer for a reply body.</summary>
    sealed class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public void Byte(byte v) => ms.WriteByte(v);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
        public void Bytes(byte[] v) => ms.Write(v, 0, v.Length);
        public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        public void BVarChar(string s) { Byte((byte)s.Length); Unicode(s); }
        public void USVarChar(string s) { UShort(s.Length); Unicode(s); }
        public int Length => (int)ms.Length;
        public byte[] ToArray() => ms.ToArray();
    }

    /// <summary>One TDS data type with its TYPE_INFO (length, precision, scale, collation).</summary>
    sealed class TdsType
    {
        public const byte Null = 0x1F, Image = 0x22, Text = 0x23, Guid = 0x24, IntN = 0x26, DateN = 0x28, TimeN = 0x29,
            DateTime2N = 0x2A, DateTimeOffsetN = 0x2B, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A,
            Flt4 = 0x3B, Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, NText = 0x63, BitN = 0x68, DecimalN = 0x6A,
            NumericN = 0x6C, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F, Money4 = 0x7A, Int8 = 0x7F, BigVarBin = 0xA5,
            BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF;

        /// <summary>SQL_Latin1_General_CP1_CI_AS, the default collation reported at login.</summary>
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly System.DateTime Epoch1900 = new System.DateTime(1900, 1, 1);
        static Encoding ansi;
        static Encoding Ansi => ansi ??= CreateAnsi();
        static Encoding CreateAnsi()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding(1252);
        }

        public byte Code;
        public int MaxLength;
        public byte Precision, Scale;
        public byte[] Collation;

        bool IsPlp => MaxLength == 0xFFFF && (Code == BigVarChar || Code == NVarChar || Code == BigVarBin);
        bool IsShortLen => Code == BigVarChar || Code == BigChar || Code == NVarChar || Code == NChar || Code == BigVarBin || Code == BigBinary;
        bool IsLong => Code == Text || Code == NText || Code == Image;
        bool IsUnicode => Code == NVarChar || Code == NChar || Code == NText;
        bool IsBinary => Code == BigVarBin || Code == BigBinary || Code == Image;

        /// <summary>Reads a TYPE_INFO as sent in an RPC parameter.</summary>
        public static TdsType Read(TdsReader r)
        {
            var t = new TdsType { Code = r.Byte() };
            switch (t.Code)
            {
                case Null: case Int1: case Bit: case Int2: case Int4: case Int8: case DateTim4: case Flt4: case Money:
                case DateTime: case Flt8: case Money4: case DateN:
                    break;
                case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN:
                    t.MaxLength = r.Byte(); break;
                case TimeN: case DateTime2N: case DateTimeOffsetN:
                    t.Scale = r.Byte(); break;
                case DecimalN: case NumericN:
                    t.MaxLength = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
                case BigVarChar: case BigChar: case NVarChar: case NChar:
                    t.MaxLength = r.UShort(); t.Collation = r.Bytes(5); break;
                case BigVarBin: case BigBinary:
                    t.MaxLength = r.UShort(); break;
                case Text: case NText:
                    t.MaxLength = r.Int(); t.Collation = r.Bytes(5); break;
                case Image:
                    t.MaxLength = r.Int(); break;
                default:
                    throw new NotSupportedException("TDS type 0x" + t.Code.ToString("X2") + " is not supported by the stand-in");
            }
            return t;
        }

        /// <summary>Writes this TYPE_INFO (result column metadata and return values).</summary>
        public void Write(TdsWriter w)
        {
            w.Byte(Code);
            switch (Code)
            {
                case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: w.Byte((byte)MaxLength); break;
                case TimeN: case DateTime2N: case DateTimeOffsetN: w.Byte(Scale); break;
                case DecimalN: case NumericN: w.Byte((byte)MaxLength); w.Byte(Precision); w.Byte(Scale); break;
                case BigVarChar: case BigChar: case NVarChar: case NChar: w.UShort(MaxLength); w.Bytes(Collation ?? DefaultCollation); break;
                case BigVarBin: case BigBinary: w.UShort(MaxLength); break;
                // A long type in column metadata also carries a table name: none (zero parts).
                case Text: case NText: w.Int(MaxLength); w.Bytes(Collation ?? DefaultCollation); w.Byte(0); break;
                case Image: w.Int(MaxLength); w.Byte(0); break;
            }
        }

        /// <summary>Reads one value of this type; a SQL NULL comes back as DBNull.</summary>
        public object ReadValue(TdsReader r)
        {
            switch (Code)
            {
                case Null: return DBNull.Value;
                case Int1: return r.Byte();
                case Bit: return r.Byte() != 0;
                case Int2: return (short)r.UShort();
                case Int4: return r.Int();
                case Int8: return (long)r.ULong();
                case Flt4: return BitConverter.ToSingle(r.Bytes(4), 0);
                case Flt8: return BitConverter.ToDouble(r.Bytes(8), 0);
                case Money4: return r.Int() / 10000m;
                case Money: return ReadMoney8(r);
                case DateTim4: return Epoch1900.AddDays(r.UShort()).AddMinutes(r.UShort());
                case DateTime: return ReadDateTime8(r);
            }
            if (IsShortLen)
            {
                byte[] raw;
                if (IsPlp) { raw = ReadPlp(r); if (raw == null) return DBNull.Value; }
                else { int n = r.UShort(); if (n == 0xFFFF) return DBNull.Value; raw = r.Bytes(n); }
                return Decode(raw);
            }
            if (IsLong)
            {
                int n = r.Int();
                if (n == -1) return DBNull.Value;
                return Decode(r.Bytes(n));
            }
            int len = r.Byte();
            if (len == 0) return DBNull.Value;
            switch (Code)
            {
                case IntN:
                    return len == 1 ? (object)r.Byte() : len == 2 ? (short)r.UShort() : len == 4 ? r.Int() : (object)(long)r.ULong();
                case BitN: return r.Byte() != 0;
                case FltN: return len == 4 ? (object)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                case MoneyN: return len == 4 ? r.Int() / 10000m : ReadMoney8(r);
                case DateTimN:
                    return len == 4 ? Epoch1900.AddDays(r.UShort()).AddMinutes(r.UShort()) : ReadDateTime8(r);
                case Guid: return new Guid(r.Bytes(16));
                case DecimalN: case NumericN:
                    {
                        bool positive = r.Byte() == 1;
                        var magnitude = new BigInteger(r.Bytes(len - 1), isUnsigned: true);
                        decimal d = (decimal)magnitude / Pow10(Scale);
                        return positive ? d : -d;
                    }
                case DateN: return DateFromDays(r.Bytes(3));
                case TimeN: return TimeFromBytes(r.Bytes(len));
                case DateTime2N:
                    {
                        var time = TimeFromBytes(r.Bytes(len - 3));
                        return DateFromDays(r.Bytes(3)).Add(time);
                    }
                case DateTimeOffsetN:
                    {
                        var time = TimeFromBytes(r.Bytes(len - 5));
                        var utc = DateFromDays(r.Bytes(3)).Add(time);
                        var offset = TimeSpan.FromMinutes((short)r.UShort());
                        return new DateTimeOffset(utc.Add(offset).Ticks, offset);
                    }
            }
            throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
        }

        object Decode(byte[] raw) => IsBinary ? raw : (object)(IsUnicode ? Encoding.Unicode.GetString(raw) : Ansi.GetString(raw));

        static byte[] ReadPlp(TdsReader r)
        {
            ulong total = r.ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (uint chunk = r.UInt(); chunk != 0; chunk = r.UInt())
                ms.Write(r.Bytes((int)chunk), 0, (int)chunk);
            return ms.ToArray();
        }

        static decimal ReadMoney8(TdsReader r)
        {
            long hi = r.Int();
            long lo = r.UInt();
            return ((hi << 32) | lo) / 10000m;
        }

        static System.DateTime ReadDateTime8(TdsReader r)
        {
            int days = r.Int();
            uint ticks300 = r.UInt();
            return Epoch1900.AddDays(days).AddTicks((long)Math.Round(ticks300 * (TimeSpan.TicksPerSecond / 300.0)));
        }

        static System.DateTime DateFromDays(byte[] b) => System.DateTime.MinValue.AddDays(b[0] | (b[1] << 8) | (b[2] << 16));

        TimeSpan TimeFromBytes(byte[] b)
        {
            long units = 0;
            for (int i = b.Length - 1; i >= 0; i--) units = (units << 8) | b[i];
            for (int i = Scale; i < 7; i++) units *= 10;
            return new TimeSpan(units);
        }

        static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }

        /// <summary>Writes one value of this type; null or DBNull is written as SQL NULL.</summary>
        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (IsPlp)
            {
                if (isNull) { w.ULong(ulong.MaxValue); return; }
                var raw = Encode(v);
                w.ULong((ulong)raw.Length);
                if (raw.Length > 0) { w.UInt((uint)raw.Length); w.Bytes(raw); }
                w.UInt(0);
                return;
            }
            if (IsShortLen)
            {
                if (isNull) { w.UShort(0xFFFF); return; }
                var raw = Encode(v);
                w.UShort(raw.Length); w.Bytes(raw);
                return;
            }
            if (IsLong)
            {
                if (isNull) { w.Byte(0); return; }
                var raw = Encode(v);
                w.Byte(16); w.Bytes(new byte[16]); w.Bytes(new byte[8]); w.Int(raw.Length); w.Bytes(raw);
                return;
            }
            if (isNull) { w.Byte(0); return; }
            switch (Code)
            {
                case IntN:
                    w.Byte((byte)MaxLength);
                    switch (MaxLength)
                    {
                        case 1: w.Byte(Convert.ToByte(v)); break;
                        case 2: w.UShort(Convert.ToInt16(v)); break;
                        case 4: w.Int(Convert.ToInt32(v)); break;
                        default: w.Long(Convert.ToInt64(v)); break;
                    }
                    break;
                case BitN:
                    w.Byte(1);
                    w.Byte((byte)((v is string s ? s != "" && s != "0" && !s.Equals("false", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v)) ? 1 : 0));
                    break;
                case FltN:
                    w.Byte((byte)MaxLength);
                    if (MaxLength == 4) w.Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                    break;
                case MoneyN:
                    {
                        long units = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                        if (MaxLength == 4) { w.Byte(4); w.Int((int)units); }
                        else { w.Byte(8); w.Int((int)(units >> 32)); w.UInt((uint)units); }
                        break;
                    }
                case DateTimN:
                    {
                        var dt = v is DateTimeOffset o ? o.DateTime : Convert.ToDateTime(v);
                        int days = (int)(dt.Date - Epoch1900).TotalDays;
                        long ticks300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks300 >= 300L * 86400) { days++; ticks300 = 0; }
                        w.Byte(8); w.Int(days); w.UInt((uint)ticks300);
                        break;
                    }
                case TimeN:
                    {
                        var ts = v is TimeSpan t ? t : TimeSpan.Parse(v.ToString());
                        long units = ts.Ticks;
                        for (int i = Scale; i < 7; i++) units /= 10;
                        int n = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                        w.Byte((byte)n);
                        for (int i = 0; i < n; i++) w.Byte((byte)(units >> (8 * i)));
                        break;
                    }
                case Guid: w.Byte(16); w.Bytes(v is Guid g ? g.ToByteArray() : new Guid(v.ToString()).ToByteArray()); break;
                case DecimalN: case NumericN:
                    {
                        decimal d = Convert.ToDecimal(v);
                        var magnitude = new BigInteger(Math.Round(Math.Abs(d) * Pow10(Scale)));
                        int size = Precision <= 9 ? 4 : Precision <= 19 ? 8 : Precision <= 28 ? 12 : 16;
                        var bytes = new byte[size];
                        var mag = magnitude.ToByteArray(isUnsigned: true);
                        Buffer.BlockCopy(mag, 0, bytes, 0, Math.Min(mag.Length, size));
                        w.Byte((byte)(size + 1)); w.Byte((byte)(d < 0 ? 0 : 1)); w.Bytes(bytes);
                        break;
                    }
                default:
                    throw new NotSupportedException("TDS type 0x" + Code.ToString("X2") + " cannot be returned by the stand-in");
            }
        }

        byte[] Encode(object v)
        {
            if (IsBinary) return v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString());
            string s = v is byte[] b ? Encoding.UTF8.GetString(b) : v is System.DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            return IsUnicode ? Encoding.Unicode.GetBytes(s) : Ansi.GetBytes(s);
        }

        /// <summary>The nullable TDS type that carries values of a .NET type read from MariaDB.</summary>
        public static TdsType ForClr(Type t, int scale)
        {
            if (t == typeof(bool)) return new TdsType { Code = BitN, MaxLength = 1 };
            if (t == typeof(sbyte) || t == typeof(byte) || t == typeof(short)) return new TdsType { Code = IntN, MaxLength = 2 };
            if (t == typeof(ushort) || t == typeof(int)) return new TdsType { Code = IntN, MaxLength = 4 };
            if (t == typeof(uint) || t == typeof(long)) return new TdsType { Code = IntN, MaxLength = 8 };
            if (t == typeof(ulong)) return new TdsType { Code = DecimalN, MaxLength = 17, Precision = 20, Scale = 0 };
            if (t == typeof(decimal)) return new TdsType { Code = DecimalN, MaxLength = 17, Precision = 38, Scale = (byte)Math.Max(0, Math.Min(38, scale)) };
            if (t == typeof(float)) return new TdsType { Code = FltN, MaxLength = 4 };
            if (t == typeof(double)) return new TdsType { Code = FltN, MaxLength = 8 };
            if (t == typeof(System.DateTime) || t == typeof(DateTimeOffset)) return new TdsType { Code = DateTimN, MaxLength = 8 };
            if (t == typeof(TimeSpan)) return new TdsType { Code = TimeN, Scale = 7 };
            if (t == typeof(System.Guid)) return new TdsType { Code = Guid, MaxLength = 16 };
            if (t == typeof(byte[])) return new TdsType { Code = BigVarBin, MaxLength = 0xFFFF };
            return new TdsType { Code = NVarChar, MaxLength = 0xFFFF, Collation = DefaultCollation };
        }
    }
}
