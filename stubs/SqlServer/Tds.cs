// Stand-in for SQL Server (not the product): the TDS side of one client connection.
// It speaks what System.Data.SqlClient sends (PRELOGIN, LOGIN7 with a SQL or SSPI sign-in,
// SQL batches, RPC calls, transaction requests) and hands the T-SQL to the Engine.
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A parameter of an RPC call, with its TYPE_INFO as the client sent it.</summary>
sealed class RpcParam
{
	public string Name;
	public bool Output;
	public byte Type;
	public int MaxLen;
	public byte[] TypeInfo;
	public object Value;
}

/// <summary>A buffered result set.</summary>
sealed class ResultSet
{
	public string[] Names;
	public Type[] Types;
	public List<object[]> Rows = new();
}

interface IOutput
{
	void Rows(ResultSet rs);
	void Done(bool inProc, long count, bool hasCount);
	void Error(int number, string message, string proc);
	void Database(string name);
}

sealed class TdsConnection : IOutput
{
	static readonly byte[] Collation = { 0x11, 0x04, 0xD0, 0x00, 0x00 };	// Japanese_CI_AS, LCID 0x0411
	static readonly Encoding Ansi;
	static readonly DateTime Base = new DateTime(1900, 1, 1);

	static TdsConnection()
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		Ansi = Encoding.GetEncoding(932);
	}

	readonly NetworkStream net;
	readonly Engine engine;
	readonly MemoryStream buf = new();
	int packetSize = 4096;
	bool error;

	public TdsConnection(TcpClient client, string mariaDb)
	{
		net = client.GetStream();
		engine = new Engine(mariaDb, this);
	}

	public void Run()
	{
		try
		{
			while (true)
			{
				byte type, status;
				byte[] msg = ReadMessage(out type, out status);
				if (msg == null)
				{
					return;
				}
				if ((status & 0x08) != 0)
				{
					engine.Reset();
				}
				switch (type)
				{
					case 0x12: Prelogin(); break;
					case 0x10: Login(msg); break;
					case 0x01: Batch(msg); break;
					case 0x03: Rpc(msg); break;
					default: break;
				}
			}
		}
		catch (IOException)
		{
		}
		finally
		{
			engine.Dispose();
		}
	}

	#region packets

	byte[] ReadMessage(out byte type, out byte status)
	{
		var msg = new MemoryStream();
		var head = new byte[8];
		type = 0;
		status = 0;
		while (true)
		{
			if (!ReadFull(head, 8))
			{
				return null;
			}
			if (msg.Length == 0)
			{
				type = head[0];
				status = head[1];
			}
			int len = (head[2] << 8) | head[3];
			var body = new byte[len - 8];
			if (!ReadFull(body, body.Length))
			{
				return null;
			}
			msg.Write(body);
			if ((head[1] & 0x01) != 0)
			{
				return msg.ToArray();
			}
		}
	}

	bool ReadFull(byte[] b, int n)
	{
		int got = 0;
		while (got < n)
		{
			int r = net.Read(b, got, n - got);
			if (r <= 0)
			{
				return false;
			}
			got += r;
		}
		return true;
	}

	void Flush()
	{
		byte[] data = buf.ToArray();
		buf.SetLength(0);
		int max = packetSize - 8, pos = 0, id = 1;
		do
		{
			int n = Math.Min(max, data.Length - pos);
			bool last = pos + n >= data.Length;
			var head = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)((n + 8) & 0xFF), 0, 0, (byte)id++, 0 };
			net.Write(head);
			net.Write(data, pos, n);
			pos += n;
		}
		while (pos < data.Length);
		net.Flush();
		error = false;
	}

	void B(byte v) { buf.WriteByte(v); }
	void U16(int v) { B((byte)v); B((byte)(v >> 8)); }
	void I32(int v) { U16(v & 0xFFFF); U16((v >> 16) & 0xFFFF); }
	void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
	void Bytes(byte[] b) { buf.Write(b); }
	void BVarChar(string s) { B((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

	#endregion

	#region login

	void Prelogin()
	{
		// VERSION 11.0.2100.0 and ENCRYPT_NOT_SUP: the client then stays on plain text.
		Bytes(new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
			0x0B, 0x00, 0x08, 0x34, 0x00, 0x00, 0x02 });
		Flush();
	}

	void Login(byte[] msg)
	{
		packetSize = Math.Clamp(BitConverter.ToInt32(msg, 8), 512, 32767);
		string user = LoginString(msg, 40);
		string database = LoginString(msg, 68);
		// Integrated security sends an SSPI token in place of a user name; like the sign-in
		// itself, it is taken without checking.
		string err = engine.Open(database);
		if (err != null)
		{
			Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.", "");
			Done(0x02, 0, 0xFD);
			Flush();
			return;
		}
		Database(database);
		B(0xE3); U16(8); B(7); B(5); Bytes(Collation); B(0);
		B(0xAD);
		string prog = "Microsoft SQL Server";
		U16(1 + 4 + 1 + prog.Length * 2 + 4);
		B(1); Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarChar(prog); Bytes(new byte[] { 0x0B, 0x00, 0x08, 0x34 });
		string size = packetSize.ToString();
		B(0xE3); U16(3 + size.Length * 2 + 8); B(4); BVarChar(size); BVarChar("4096");
		Done(0, 0, 0xFD);
		Flush();
	}

	static string LoginString(byte[] msg, int at)
	{
		int off = BitConverter.ToUInt16(msg, at), len = BitConverter.ToUInt16(msg, at + 2);
		return Encoding.Unicode.GetString(msg, off, len * 2);
	}

	#endregion

	#region requests

	static int SkipHeaders(byte[] msg)
	{
		return msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0;
	}

	void Batch(byte[] msg)
	{
		int start = SkipHeaders(msg);
		string sql = Encoding.Unicode.GetString(msg, start, msg.Length - start);
		engine.Batch(sql);
		Done((ushort)(error ? 0x02 : 0), 0, 0xFD);
		Flush();
	}

	void Rpc(byte[] msg)
	{
		int pos = SkipHeaders(msg);
		int nameLen = BitConverter.ToUInt16(msg, pos);
		pos += 2;
		string name = Encoding.Unicode.GetString(msg, pos, nameLen * 2);
		pos += nameLen * 2 + 2;
		var ps = new List<RpcParam>();
		while (pos < msg.Length)
		{
			var p = new RpcParam();
			int n = msg[pos++];
			p.Name = Encoding.Unicode.GetString(msg, pos, n * 2);
			pos += n * 2;
			p.Output = (msg[pos++] & 0x01) != 0;
			int ti = pos;
			ReadTypeInfo(msg, ref pos, p);
			p.TypeInfo = msg[ti..pos];
			p.Value = ReadValue(msg, ref pos, p);
			ps.Add(p);
		}
		int? status = engine.Rpc(name, ps);
		foreach (var p in ps)
		{
			if (p.Output)
			{
				ReturnValue(p);
			}
		}
		if (status != null)
		{
			ReturnStatus(status.Value);
		}
		Done((ushort)(error ? 0x02 : 0), 0, 0xFE);
		Flush();
	}

	#endregion

	#region types

	static void ReadTypeInfo(byte[] m, ref int pos, RpcParam p)
	{
		p.Type = m[pos++];
		switch (p.Type)
		{
			case 0x26: case 0x6F: case 0x24:
				p.MaxLen = m[pos++];
				break;
			case 0xA7: case 0xAF: case 0xE7: case 0xEF:
				p.MaxLen = BitConverter.ToUInt16(m, pos);
				pos += 7;
				break;
			default:
				throw new NotSupportedException("parameter type 0x" + p.Type.ToString("X2"));
		}
	}

	static object ReadValue(byte[] m, ref int pos, RpcParam p)
	{
		int len;
		if (p.Type is 0xA7 or 0xAF or 0xE7 or 0xEF)
		{
			len = BitConverter.ToUInt16(m, pos);
			pos += 2;
			if (len == 0xFFFF)
			{
				return DBNull.Value;
			}
			string text = (p.Type is 0xE7 or 0xEF ? Encoding.Unicode : Ansi).GetString(m, pos, len);
			pos += len;
			return text;
		}
		len = m[pos++];
		if (len == 0)
		{
			return DBNull.Value;
		}
		object v;
		switch (p.Type)
		{
			case 0x6F:
				v = Base.AddDays(BitConverter.ToInt32(m, pos)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, pos + 4) / 0.3));
				break;
			case 0x24:
				v = new Guid(m[pos..(pos + 16)]);
				break;
			default:
				v = len == 4 ? BitConverter.ToInt32(m, pos) : (object)BitConverter.ToInt64(m, pos);
				break;
		}
		pos += len;
		return v;
	}

	/// <summary>TYPE_INFO of a result column, chosen from the values it holds.</summary>
	static byte ColumnType(ResultSet rs, int c, out int len)
	{
		Type t = rs.Types[c];
		len = 0;
		if (t == typeof(int) || t == typeof(short) || t == typeof(sbyte) || t == typeof(byte) || t == typeof(ushort))
		{
			len = 4;
			return 0x26;
		}
		if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong))
		{
			// COUNT(*) and the like are bigint in MariaDB but int in T-SQL.
			len = rs.Rows.All(r => r[c] is DBNull || (Convert.ToDecimal(r[c]) >= int.MinValue && Convert.ToDecimal(r[c]) <= int.MaxValue)) ? 4 : 8;
			return 0x26;
		}
		if (t == typeof(bool)) { len = 1; return 0x68; }
		if (t == typeof(DateTime)) { len = 8; return 0x6F; }
		if (t == typeof(Guid)) { len = 16; return 0x24; }
		len = 8000;
		return 0xE7;
	}

	void WriteTypeInfo(byte type, int len, byte[] typeInfo)
	{
		if (typeInfo != null)
		{
			Bytes(typeInfo);
			return;
		}
		B(type);
		if (type == 0xE7)
		{
			U16(len); Bytes(Collation);
		}
		else
		{
			B((byte)len);
		}
	}

	void WriteValue(byte type, int len, object v)
	{
		if (v == null || v is DBNull)
		{
			if (type is 0xA7 or 0xAF or 0xE7 or 0xEF)
			{
				U16(0xFFFF);
			}
			else
			{
				B(0);
			}
			return;
		}
		switch (type)
		{
			case 0x26:
				long n = Convert.ToInt64(v);
				B((byte)len);
				if (len == 4) I32((int)n); else I64(n);
				break;
			case 0x68:
				B(1); B((byte)(Convert.ToBoolean(v) ? 1 : 0));
				break;
			case 0x6F:
				DateTime dt = Convert.ToDateTime(v);
				B(8); I32((dt.Date - Base).Days); I32((int)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
				break;
			case 0x24:
				B(16); Bytes((v is Guid g ? g : new Guid(v.ToString())).ToByteArray());
				break;
			default:
				string s = v is DateTime t ? t.ToString("yyyy/MM/dd H:mm:ss") : v.ToString();
				byte[] text = type is 0xA7 or 0xAF ? Ansi.GetBytes(s) : Encoding.Unicode.GetBytes(s);
				U16(text.Length); Bytes(text);
				break;
		}
	}

	#endregion

	#region IOutput

	public void Rows(ResultSet rs)
	{
		int n = rs.Names.Length;
		var types = new byte[n];
		var lens = new int[n];
		B(0x81); U16(n);
		for (int c = 0; c < n; c++)
		{
			types[c] = ColumnType(rs, c, out lens[c]);
			I32(0); U16(0x0009);
			WriteTypeInfo(types[c], lens[c], null);
			BVarChar(rs.Names[c]);
		}
		foreach (var row in rs.Rows)
		{
			B(0xD1);
			for (int c = 0; c < n; c++)
			{
				WriteValue(types[c], lens[c], row[c]);
			}
		}
	}

	public void Done(bool inProc, long count, bool hasCount)
	{
		Done((ushort)(0x01 | (hasCount ? 0x10 : 0) | (error ? 0x02 : 0)), count, inProc ? (byte)0xFF : (byte)0xFD);
		error = false;
	}

	void Done(ushort status, long count, byte token)
	{
		B(token); U16(status); U16(0xC1); I64(count);
	}

	public void Error(int number, string message, string proc)
	{
		error = true;
		Console.WriteLine("error " + number + (proc != "" ? " in " + proc : "") + ": " + message);
		string server = "PBSQL";
		B(0xAA);
		U16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + proc.Length * 2 + 4);
		I32(number); B(1); B(16); UsVarChar(message); BVarChar(server); BVarChar(proc); I32(1);
	}

	public void Database(string name)
	{
		B(0xE3); U16(3 + name.Length * 2 + 12); B(1); BVarChar(name); BVarChar("master");
	}

	void ReturnStatus(int value)
	{
		B(0x79); I32(value);
	}

	void ReturnValue(RpcParam p)
	{
		B(0xAC); U16(0); BVarChar(p.Name); B(1); I32(0); U16(0x0009);
		WriteTypeInfo(p.Type, p.MaxLen, p.TypeInfo);
		WriteValue(p.Type, p.MaxLen, p.Value);
	}

	#endregion
}
