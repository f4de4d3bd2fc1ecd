// STAND-IN: the Jet 4.0 OLE DB provider (System.Data.OleDb) cannot be had on Mono, so these are
// the members part 004 calls, doing the work on a SQLite file through Mono.Data.Sqlite. They keep
// the Jet behaviour 004's SQL relies on: parameters bind by position in the order their names
// first appear in the text (a name used twice is one parameter), True is -1 and False 0, integers
// come back as Int32, and SELECT TOP n, Now(), @@IDENTITY (the last counter this connection
// inserted) and EXEC [saved query] are understood. The types
// live in their own assembly, so they never meet the OleDb types of Mono's System.Data.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Boolean, DBTimeStamp, Integer, LongVarWChar, SmallInt, VarWChar }

	public class OleDbParameter
	{
		public string ParameterName;
		public OleDbType OleDbType;
		public int Size;
		public object Value;

		public OleDbParameter(string name, OleDbType type) : this(name, type, 0) {}

		public OleDbParameter(string name, OleDbType type, int size)
		{
			ParameterName = name;
			OleDbType = type;
			Size = size;
		}

		// The value as Jet stores it: booleans as -1/0, enums as numbers, text cut to Size.
		internal object JetValue()
		{
			if (Value == null || Value is DBNull) return DBNull.Value;
			switch (OleDbType) {
				case OleDbType.Boolean: return Convert.ToBoolean(Value) ? -1 : 0;
				case OleDbType.Integer: return Convert.ToInt32(Value);
				case OleDbType.SmallInt: return Convert.ToInt16(Value);
				case OleDbType.DBTimeStamp: return Convert.ToDateTime(Value).ToString("yyyy-MM-dd HH:mm:ss");
				default:
					string text = Convert.ToString(Value);
					return (Size > 0 && text.Length > Size) ? text.Substring(0, Size) : text;
			}
		}
	}

	public class OleDbParameterCollection
	{
		private ArrayList list = new ArrayList();

		public OleDbParameter Add(OleDbParameter parameter)
		{
			list.Add(parameter);
			return parameter;
		}

		public int Count { get { return list.Count; } }

		public OleDbParameter this[int index] { get { return (OleDbParameter)list[index]; } }

		public OleDbParameter this[string name]
		{
			get
			{
				foreach (OleDbParameter p in list)
					if (String.Compare(p.ParameterName, name, true) == 0) return p;
				throw new IndexOutOfRangeException("No parameter named " + name);
			}
		}
	}

	public class OleDbConnection
	{
		internal SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			string file = null;
			foreach (string pair in connectionString.Split(';')) {
				int eq = pair.IndexOf('=');
				if (eq > 0 && String.Compare(pair.Substring(0, eq).Trim(), "Data Source", true) == 0)
					file = pair.Substring(eq + 1).Trim();
			}
			if (file == null) throw new ArgumentException("No Data Source in the connection string");
			Sqlite = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True;Default Timeout=30;Journal Mode=WAL");
		}

		public void Open() { Sqlite.Open(); }

		public void Close() { Sqlite.Close(); }
	}

	public class OleDbCommand
	{
		private static readonly Regex ParameterName = new Regex(@"@\w+");
		private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
		private static readonly Regex Exec = new Regex(@"^\s*EXEC\s+(\[[^\]]+\])\s*;?\s*$", RegexOptions.IgnoreCase);

		private string commandText;
		private OleDbConnection connection;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public OleDbParameterCollection Parameters { get { return parameters; } }

		// Jet SQL to SQLite: the text keeps its @names, each bound to the parameter at the position
		// of the name's first appearance.
		private SqliteCommand Prepare()
		{
			string sql = commandText;
			Match exec = Exec.Match(sql);
			if (exec.Success) sql = "SELECT * FROM " + exec.Groups[1].Value;
			Match top = Top.Match(sql);
			if (top.Success)
				sql = "SELECT " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
			sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bNow\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bFalse\b", "0", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bTrue\b", "-1", RegexOptions.IgnoreCase);

			SqliteCommand cmd = new SqliteCommand(sql, connection.Sqlite);
			ArrayList names = new ArrayList();
			foreach (Match m in ParameterName.Matches(sql)) {
				string name = m.Value.ToLowerInvariant();
				if (names.Contains(name)) continue;
				if (names.Count >= parameters.Count)
					throw new InvalidOperationException("No value given for one or more required parameters.");
				cmd.Parameters.Add(new SqliteParameter(m.Value, parameters[names.Count].JetValue()));
				names.Add(name);
			}
			return cmd;
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Prepare().ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return Prepare().ExecuteNonQuery();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

		public bool Read() { return reader.Read(); }

		// Jet has no 64-bit integer: a Long Integer, a counter and COUNT() are all Int32.
		private static object Jet(object value)
		{
			return value is long ? (object)Convert.ToInt32((long)value) : value;
		}

		public object this[string name] { get { return Jet(reader[name]); } }

		public object this[int i] { get { return Jet(reader.GetValue(i)); } }

		public int GetInt32(int i) { return Convert.ToInt32(reader.GetValue(i)); }

		public string GetString(int i) { return Convert.ToString(reader.GetValue(i)); }
	}
}
