// Stand-in for SQL Server (not the product): runs the T-SQL of one connection on MariaDB.
// Control flow, variables, procedures, triggers and transactions are carried out here; every
// query and data change is translated (Translator.cs) and run by MariaDB. What it does not
// know answers with an error.
using Microsoft.SqlServer.TransactSql.ScriptDom;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class SqlError : Exception
{
	public readonly int Number;
	public SqlError(int number, string message) : base(message) { Number = number; }
}

sealed class GotoSignal : Exception
{
	public readonly string Label;
	public GotoSignal(string label) { Label = label; }
}

sealed class ReturnSignal : Exception
{
	public readonly int Value;
	public ReturnSignal(int value) { Value = value; }
}

sealed class Var
{
	public string Type;
	public string Length;
	public object Value = DBNull.Value;
}

sealed class Arg
{
	public string Name;
	public object Value;
	public bool Output;
}

/// <summary>The scope of a batch, a procedure, a trigger or a dynamic SQL string.</summary>
sealed class Frame
{
	public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
	public string Proc = "";
	public string Source = "";
	public Dictionary<string, string> Pseudo;	// inserted / deleted inside a trigger

	public Var Get(string name)
	{
		if (!Vars.TryGetValue(name, out var v))
		{
			throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
		}
		return v;
	}
}

sealed class Engine : IDisposable
{
	const string Objects = "`__tsql_objects`";
	static readonly object sync = new();
	static readonly Dictionary<string, TSqlScript> parsed = new();
	static HashSet<string> stringColumns;

	readonly string server;
	readonly IOutput output;
	MySqlConnection db;
	string loginDatabase;
	bool noCount;
	int tranCount;
	readonly List<string> deferred = new();

	public int Error;
	public int RowCount;

	public Engine(string server, IOutput output)
	{
		this.server = server;
		this.output = output;
	}

	public void Dispose()
	{
		db?.Dispose();
	}

	#region connection

	public string Open(string database)
	{
		try
		{
			db = new MySqlConnection(server + ";AllowUserVariables=true;IgnoreCommandTransaction=true;Pooling=false");
			db.Open();
			NonQuery("SET SESSION sql_mode = 'STRICT_ALL_TABLES,NO_BACKSLASH_ESCAPES,PAD_CHAR_TO_FULL_LENGTH,NO_ENGINE_SUBSTITUTION'");
			Use(database, false);
			loginDatabase = database;
			return null;
		}
		catch (Exception e)
		{
			return e.Message;
		}
	}

	/// <summary>A pooled connection taken again: the session is set back as after login.</summary>
	public void Reset()
	{
		noCount = false;
		Use(loginDatabase, false);
	}

	void Use(string database, bool announce)
	{
		db.ChangeDatabase(database.ToLowerInvariant());
		NonQuery("CREATE TABLE IF NOT EXISTS " + Objects + " (name VARCHAR(128) NOT NULL PRIMARY KEY, type VARCHAR(2) NOT NULL, parent VARCHAR(128), actions VARCHAR(30), body LONGTEXT NOT NULL)");
		if (announce)
		{
			output.Database(database);
		}
	}

	public static HashSet<string> StringColumns(MySqlConnection db)
	{
		lock (sync)
		{
			if (stringColumns == null)
			{
				var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				using var cmd = new MySqlCommand("SELECT DISTINCT COLUMN_NAME FROM information_schema.COLUMNS WHERE DATA_TYPE IN ('varchar','char','text','longtext','mediumtext','tinytext') AND TABLE_SCHEMA NOT IN ('mysql','information_schema','performance_schema','sys')", db);
				using var r = cmd.ExecuteReader();
				while (r.Read())
				{
					set.Add(r.GetString(0));
				}
				stringColumns = set;
			}
			return stringColumns;
		}
	}

	public MySqlConnection Connection => db;

	static void SchemaChanged()
	{
		lock (sync)
		{
			stringColumns = null;
		}
	}

	int NonQuery(string sql, List<MySqlParameter> ps = null)
	{
		using var cmd = new MySqlCommand(sql, db);
		if (ps != null)
		{
			cmd.Parameters.AddRange(ps.ToArray());
		}
		return cmd.ExecuteNonQuery();
	}

	ResultSet Query(string sql, List<MySqlParameter> ps = null)
	{
		using var cmd = new MySqlCommand(sql, db);
		if (ps != null)
		{
			cmd.Parameters.AddRange(ps.ToArray());
		}
		using var r = cmd.ExecuteReader();
		var rs = new ResultSet { Names = new string[r.FieldCount], Types = new Type[r.FieldCount] };
		for (int i = 0; i < r.FieldCount; i++)
		{
			rs.Names[i] = r.GetName(i);
			rs.Types[i] = r.GetFieldType(i);
		}
		while (r.Read())
		{
			var row = new object[r.FieldCount];
			r.GetValues(row);
			rs.Rows.Add(row);
		}
		return rs;
	}

	#endregion

	#region requests

	static TSqlScript Parse(string sql)
	{
		lock (sync)
		{
			if (parsed.TryGetValue(sql, out var cached))
			{
				return cached;
			}
		}
		var script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(sql), out var errors);
		if (errors.Count > 0)
		{
			throw new SqlError(102, errors[0].Message + " (line " + errors[0].Line + ")");
		}
		lock (sync)
		{
			parsed[sql] = script;
		}
		return script;
	}

	public void Batch(string sql)
	{
		var f = new Frame { Source = sql };
		try
		{
			// All GO-separated batches share one Frame in this stub, so a variable declared before
			// GO is still known after it. SQL Server itself does not accept GO, and each batch a
			// client sends has its own variables.
			foreach (var batch in Parse(sql).Batches)
			{
				Run(batch.Statements, f);
			}
		}
		catch (SqlError e)
		{
			output.Error(e.Number, e.Message, "");
		}
	}

	public int? Rpc(string name, List<RpcParam> ps)
	{
		var args = ps.Select(p => new Arg { Name = p.Name, Value = p.Value, Output = p.Output }).ToList();
		try
		{
			var parts = name.Split('.');
			// Only the last part of a dotted name is used, so database and schema prefixes are
			// ignored in this stub, where SQL Server resolves them.
			int status = Call(parts[^1].Trim('[', ']'), args);
			for (int i = 0; i < ps.Count; i++)
			{
				ps[i].Value = args[i].Value;
			}
			return status;
		}
		catch (SqlError e)
		{
			output.Error(e.Number, e.Message, name);
			return null;
		}
	}

	#endregion

	#region statements

	void Run(IList<TSqlStatement> list, Frame f)
	{
		int i = 0;
		while (i < list.Count)
		{
			try
			{
				Exec(list[i], f);
				i++;
			}
			catch (GotoSignal g)
			{
				int j = 0;
				while (j < list.Count && !(list[j] is LabelStatement l && l.Value.TrimEnd(':').Equals(g.Label, StringComparison.OrdinalIgnoreCase)))
				{
					j++;
				}
				if (j == list.Count)
				{
					throw;
				}
				i = j + 1;
			}
		}
	}

	void Exec(TSqlStatement s, Frame f)
	{
		switch (s)
		{
			case BeginEndBlockStatement b:
				Run(b.StatementList.Statements, f);
				return;
			case IfStatement st:
				if (Test(st.Predicate, f))
				{
					Exec(st.ThenStatement, f);
				}
				else if (st.ElseStatement != null)
				{
					Exec(st.ElseStatement, f);
				}
				return;
			case LabelStatement:
				return;
			case GoToStatement g:
				throw new GotoSignal(g.LabelName.Value);
			case ReturnStatement r:
				throw new ReturnSignal(r.Expression == null ? 0 : Convert.ToInt32(Eval(r.Expression, f)));
			case DeclareVariableStatement d:
				foreach (var el in d.Declarations)
				{
					var v = new Var { Type = el.DataType.Name.BaseIdentifier.Value.ToLowerInvariant(), Length = Translator.Length(el.DataType) };
					f.Vars[el.VariableName.Value] = v;
				}
				return;
			case SetVariableStatement sv:
				Assign(f.Get(sv.Variable.Name), Eval(sv.Expression, f));
				return;
			case PredicateSetStatement ps:
				// NOCOUNT is the only SET option this stub keeps; others such as XACT_ABORT or
				// ANSI_NULLS are accepted and ignored, whereas SQL Server applies them.
				if ((ps.Options & SetOptions.NoCount) != 0)
				{
					noCount = ps.IsOn;
				}
				return;
		}
		try
		{
			ExecSql(s, f);
			// Error is cleared only after a statement that reaches ExecSql. DECLARE, SET, IF, GOTO
			// and RETURN leave it as it was, unlike SQL Server's @@ERROR, which each statement
			// resets.
			Error = 0;
		}
		catch (SqlError e)
		{
			Error = e.Number;
			output.Error(e.Number, e.Message, f.Proc);
		}
		catch (MySqlException e)
		{
			var err = Map(e);
			Error = err.Number;
			output.Error(err.Number, err.Message, f.Proc);
		}
	}

	static SqlError Map(MySqlException e)
	{
		// Only MariaDB's duplicate-key error 1062 gets a SQL Server number (2627). Every other
		// MariaDB error comes out as 50000, so numbers SQL Server would raise, such as 515 for a
		// NULL in a NOT NULL column, do not appear.
		return e.Number == 1062
			? new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key. " + e.Message)
			: new SqlError(50000, e.Message);
	}

	void ExecSql(TSqlStatement s, Frame f)
	{
		var t = new Translator(this, f);
		switch (s)
		{
			case SelectStatement sel:
				Select(sel, f);
				return;
			case InsertStatement:
			case UpdateStatement:
			case DeleteStatement:
				var target = (NamedTableReference)((DataModificationStatement)s).Specification().Target;
				RowCount = NonQuery(t.Statement(s), t.Params);
				output.Done(f.Proc != "", RowCount, !noCount);
				Fire(target.SchemaObject, s is InsertStatement ? "INSERT" : s is UpdateStatement ? "UPDATE" : "DELETE");
				return;
			case TruncateTableStatement tr:
				// TRUNCATE commits in MariaDB; inside a transaction it is a DELETE, as it can be
				// rolled back in SQL Server.
				NonQuery((tranCount > 0 ? "DELETE FROM " : "TRUNCATE TABLE ") + t.TableName(tr.TableName));
				return;
			case CreateTableStatement ct:
				// MariaDB commits implicitly on CREATE TABLE. Inside a transaction, the table and
				// the work before it are therefore committed at once, and a later ROLLBACK does
				// not undo them as it would in SQL Server; only DROP TABLE is deferred.
				NonQuery(t.CreateTable(ct));
				SchemaChanged();
				return;
			case DropTableStatement dt:
				foreach (var o in dt.Objects)
				{
					string sql = "DROP TABLE " + (dt.IsIfExists ? "IF EXISTS " : "") + t.TableName(o);
					if (tranCount > 0)
					{
						// DDL commits in MariaDB: the drop waits for the COMMIT.
						Query("SELECT 1 FROM " + t.TableName(o) + " LIMIT 0");
						deferred.Add(sql);
					}
					else
					{
						NonQuery(sql);
					}
				}
				SchemaChanged();
				return;
			case CreateDatabaseStatement cd:
				string name = cd.DatabaseName.Value.ToLowerInvariant();
				NonQuery("CREATE DATABASE `" + name + "` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci");
				NonQuery("CREATE TABLE `" + name + "`." + Objects + " LIKE " + Objects);
				return;
			case DropDatabaseStatement dd:
				foreach (var d in dd.Databases)
				{
					NonQuery("DROP DATABASE " + (dd.IsIfExists ? "IF EXISTS " : "") + "`" + d.Value.ToLowerInvariant() + "`");
				}
				SchemaChanged();
				return;
			case UseStatement u:
				Use(u.DatabaseName.Value, true);
				return;
			case CreateProcedureStatement cp:
				Store(cp.ProcedureReference.Name.BaseIdentifier.Value, "P", null, null, f.Source.Substring(cp.StartOffset, cp.FragmentLength));
				return;
			case DropProcedureStatement dp:
				foreach (var o in dp.Objects)
				{
					Drop(o.BaseIdentifier.Value, "P", dp.IsIfExists);
				}
				return;
			case CreateTriggerStatement tg:
				CreateTrigger(tg, t, f);
				return;
			case DropTriggerStatement dtg:
				foreach (var o in dtg.Objects)
				{
					DropTrigger(o.BaseIdentifier.Value, dtg.IsIfExists);
				}
				return;
			case ExecuteStatement ex:
				Execute(ex.ExecuteSpecification, f);
				return;
			case BeginTransactionStatement:
				if (tranCount++ == 0)
				{
					NonQuery("START TRANSACTION");
				}
				return;
			case CommitTransactionStatement:
				if (tranCount == 0)
				{
					throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
				}
				if (--tranCount == 0)
				{
					NonQuery("COMMIT");
					foreach (string sql in deferred)
					{
						NonQuery(sql);
					}
					deferred.Clear();
				}
				return;
			case RollbackTransactionStatement:
				if (tranCount == 0)
				{
					throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
				}
				tranCount = 0;
				deferred.Clear();
				NonQuery("ROLLBACK");
				return;
			default:
				throw new SqlError(40000, "The stand-in does not carry out " + s.GetType().Name + ".");
		}
	}

	void Select(SelectStatement sel, Frame f)
	{
		var t = new Translator(this, f);
		if (sel.Into != null)
		{
			RowCount = NonQuery("CREATE TABLE " + t.TableName(sel.Into) + " AS " + t.Query(sel.QueryExpression), t.Params);
			SchemaChanged();
			output.Done(f.Proc != "", RowCount, !noCount);
			return;
		}
		var spec = sel.QueryExpression as QuerySpecification;
		if (spec != null && spec.SelectElements.Any(e => e is SelectSetVariable))
		{
			var rs = Query(t.Query(sel.QueryExpression), t.Params);
			RowCount = rs.Rows.Count;
			if (rs.Rows.Count > 0)
			{
				var row = rs.Rows[^1];
				for (int i = 0; i < spec.SelectElements.Count; i++)
				{
					Assign(f.Get(((SelectSetVariable)spec.SelectElements[i]).Variable.Name), row[i]);
				}
			}
			return;
		}
		var result = Query(t.Query(sel.QueryExpression), t.Params);
		RowCount = result.Rows.Count;
		output.Rows(result);
		output.Done(f.Proc != "", RowCount, !noCount);
	}

	void Execute(ExecuteSpecification spec, Frame f)
	{
		if (spec.ExecutableEntity is ExecutableStringList sl)
		{
			string text = string.Concat(sl.Strings.Select(x => Convert.ToString(Eval(x, f))));
			var df = new Frame { Proc = f.Proc, Source = text };
			foreach (var batch in Parse(text).Batches)
			{
				Run(batch.Statements, df);
			}
			return;
		}
		var pr = (ExecutableProcedureReference)spec.ExecutableEntity;
		string name = pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value;
		// EXEC of a stored procedure is refused in this stub, while SQL Server runs it. sp_rename
		// renames only tables: a third argument such as COLUMN is ignored, and the first two
		// arguments always go to RENAME TABLE.
		if (!name.Equals("sp_rename", StringComparison.OrdinalIgnoreCase))
		{
			throw new SqlError(40000, "The stand-in does not carry out EXEC " + name + ".");
		}
		var args = pr.Parameters.Select(p => Translator.Unquote(Convert.ToString(Eval(p.ParameterValue, f)))).ToList();
		NonQuery("RENAME TABLE `" + args[0] + "` TO `" + args[1] + "`");
		SchemaChanged();
	}

	/// <summary>Runs a stored procedure; output arguments get the values the procedure left.</summary>
	int Call(string name, List<Arg> args)
	{
		string body = Body(name, "P");
		if (body == null)
		{
			throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
		}
		var proc = (CreateProcedureStatement)Parse(body).Batches[0].Statements[0];
		var f = new Frame { Proc = name, Source = body };
		var bound = new Dictionary<Arg, string>();
		for (int i = 0; i < proc.Parameters.Count; i++)
		{
			var p = proc.Parameters[i];
			string pname = p.VariableName.Value;
			var v = new Var { Type = p.DataType.Name.BaseIdentifier.Value.ToLowerInvariant(), Length = Translator.Length(p.DataType) };
			f.Vars[pname] = v;
			var arg = args.FirstOrDefault(a => pname.Equals(a.Name, StringComparison.OrdinalIgnoreCase))
				?? (i < args.Count && args[i].Name == null ? args[i] : null);
			if (arg != null)
			{
				Assign(v, arg.Value);
				// Whether the procedure declares the parameter OUTPUT is not checked, so any
				// argument marked output gets the final value. SQL Server rejects an output
				// argument for a parameter not declared OUTPUT.
				if (arg.Output)
				{
					bound[arg] = pname;
				}
			}
			else if (p.Value != null)
			{
				Assign(v, Eval(p.Value, f));
			}
			else
			{
				throw new SqlError(201, "Procedure or function '" + name + "' expects parameter '" + pname + "', which was not supplied.");
			}
		}
		foreach (var a in args)
		{
			if (a.Name != null && !f.Vars.ContainsKey(a.Name))
			{
				throw new SqlError(8145, a.Name + " is not a parameter for procedure " + name + ".");
			}
		}
		bool keep = noCount;
		int status = 0;
		try
		{
			Run(proc.StatementList.Statements, f);
		}
		catch (ReturnSignal r)
		{
			status = r.Value;
		}
		finally
		{
			noCount = keep;
		}
		foreach (var b in bound)
		{
			b.Key.Value = f.Vars[b.Value].Value;
		}
		return status;
	}

	#endregion

	#region procedures and triggers

	string Body(string name, string type)
	{
		using var cmd = new MySqlCommand("SELECT body FROM " + Objects + " WHERE name = @n AND type = @t", db);
		cmd.Parameters.AddWithValue("@n", name);
		cmd.Parameters.AddWithValue("@t", type);
		return cmd.ExecuteScalar() as string;
	}

	void Store(string name, string type, string parent, string actions, string body)
	{
		if (Body(name, type) != null)
		{
			throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
		}
		NonQuery("REPLACE INTO " + Objects + " (name, type, parent, actions, body) VALUES (@n, @t, @p, @a, @b)", new List<MySqlParameter> {
			new("@n", name), new("@t", type), new("@p", parent), new("@a", actions), new("@b", body) });
	}

	void Drop(string name, string type, bool ifExists)
	{
		int n = NonQuery("DELETE FROM " + Objects + " WHERE name = @n AND type = @t", new List<MySqlParameter> { new("@n", name), new("@t", type) });
		if (n == 0 && !ifExists)
		{
			throw new SqlError(3701, "Cannot drop the " + (type == "P" ? "procedure" : "trigger") + " '" + name + "', because it does not exist or you do not have permission.");
		}
	}

	List<string> Columns(string table)
	{
		var rs = Query("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @t ORDER BY ORDINAL_POSITION",
			new List<MySqlParameter> { new("@t", table) });
		if (rs.Rows.Count == 0)
		{
			throw new SqlError(208, "Invalid object name '" + table + "'.");
		}
		return rs.Rows.Select(r => (string)r[0]).ToList();
	}

	/// <summary>
	/// CREATE TRIGGER ... FOR INSERT, UPDATE, DELETE: the body is kept, and MariaDB row triggers
	/// copy each changed row into capture tables that stand for inserted and deleted.
	/// </summary>
	void CreateTrigger(CreateTriggerStatement tg, Translator t, Frame f)
	{
		if (tg.TriggerType == TriggerType.InsteadOf)
		{
			throw new SqlError(40000, "INSTEAD OF triggers are not carried out by the stand-in.");
		}
		string table = tg.TriggerObject.Name.BaseIdentifier.Value.ToLowerInvariant();
		var cols = Columns(table);
		string actions = string.Join(",", tg.TriggerActions.Select(a => a.TriggerActionType.ToString().ToUpperInvariant()));
		Store(tg.Name.BaseIdentifier.Value, "TR", table, actions, f.Source.Substring(tg.StartOffset, tg.FragmentLength));
		foreach (string kind in new[] { "ins", "del" })
		{
			NonQuery("CREATE TABLE IF NOT EXISTS `__tsql_" + kind + "_" + table + "` SELECT CAST(0 AS SIGNED) AS __conn, x.* FROM `" + table + "` x WHERE 1=0");
		}
		string Copy(string kind, string row) => "INSERT INTO `__tsql_" + kind + "_" + table + "` VALUES (CONNECTION_ID()" + string.Concat(cols.Select(c => ", " + row + ".`" + c + "`")) + ")";
		NonQuery("DROP TRIGGER IF EXISTS `__tsql_" + table + "_ai`");
		NonQuery("CREATE TRIGGER `__tsql_" + table + "_ai` AFTER INSERT ON `" + table + "` FOR EACH ROW " + Copy("ins", "NEW"));
		NonQuery("DROP TRIGGER IF EXISTS `__tsql_" + table + "_au`");
		NonQuery("CREATE TRIGGER `__tsql_" + table + "_au` AFTER UPDATE ON `" + table + "` FOR EACH ROW BEGIN " + Copy("del", "OLD") + "; " + Copy("ins", "NEW") + "; END");
		NonQuery("DROP TRIGGER IF EXISTS `__tsql_" + table + "_ad`");
		NonQuery("CREATE TRIGGER `__tsql_" + table + "_ad` AFTER DELETE ON `" + table + "` FOR EACH ROW " + Copy("del", "OLD"));
	}

	void DropTrigger(string name, bool ifExists)
	{
		string table = Convert.ToString(Query("SELECT parent FROM " + Objects + " WHERE name = @n AND type = 'TR'", new List<MySqlParameter> { new("@n", name) }).Rows.FirstOrDefault()?[0]);
		Drop(name, "TR", ifExists);
		if (table != "" && Query("SELECT 1 FROM " + Objects + " WHERE type = 'TR' AND parent = @p", new List<MySqlParameter> { new("@p", table) }).Rows.Count == 0)
		{
			foreach (string ev in new[] { "ai", "au", "ad" })
			{
				NonQuery("DROP TRIGGER IF EXISTS `__tsql_" + table + "_" + ev + "`");
			}
			NonQuery("DROP TABLE IF EXISTS `__tsql_ins_" + table + "`, `__tsql_del_" + table + "`");
		}
	}

	/// <summary>Runs the triggers of a table after a data change, then empties its capture.</summary>
	void Fire(SchemaObjectName target, string action)
	{
		string q = target.DatabaseIdentifier == null ? "" : "`" + target.DatabaseIdentifier.Value.ToLowerInvariant() + "`.";
		string table = target.BaseIdentifier.Value.ToLowerInvariant();
		var triggers = Query("SELECT name, actions, body FROM " + q + Objects + " WHERE type = 'TR' AND parent = @p", new List<MySqlParameter> { new("@p", table) });
		if (triggers.Rows.Count == 0)
		{
			return;
		}
		try
		{
			var cols = Query("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = " + (q == "" ? "DATABASE()" : "'" + q.Trim('`', '.') + "'")
				+ " AND TABLE_NAME = @t ORDER BY ORDINAL_POSITION", new List<MySqlParameter> { new("@t", table) }).Rows.Select(r => "`" + r[0] + "`");
			var pseudo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
			{
				["inserted"] = "SELECT " + string.Join(", ", cols) + " FROM " + q + "`__tsql_ins_" + table + "` WHERE __conn = CONNECTION_ID()",
				["deleted"] = "SELECT " + string.Join(", ", cols) + " FROM " + q + "`__tsql_del_" + table + "` WHERE __conn = CONNECTION_ID()",
			};
			foreach (var row in triggers.Rows)
			{
				if (!((string)row[1]).Split(',').Contains(action))
				{
					continue;
				}
				string body = (string)row[2];
				var tg = (CreateTriggerStatement)Parse(body).Batches[0].Statements[0];
				var f = new Frame { Proc = (string)row[0], Source = body, Pseudo = pseudo };
				bool keep = noCount;
				Run(tg.StatementList.Statements, f);
				noCount = keep;
			}
		}
		finally
		{
			NonQuery("DELETE FROM " + q + "`__tsql_ins_" + table + "` WHERE __conn = CONNECTION_ID()");
			NonQuery("DELETE FROM " + q + "`__tsql_del_" + table + "` WHERE __conn = CONNECTION_ID()");
		}
	}

	#endregion

	#region values

	public bool Test(BooleanExpression b, Frame f)
	{
		var t = new Translator(this, f);
		return Convert.ToInt32(Scalar("SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END", t.Params)) == 1;
	}

	public object Eval(ScalarExpression x, Frame f)
	{
		switch (x)
		{
			case VariableReference v:
				return f.Get(v.Name).Value;
			case StringLiteral s:
				return s.Value;
			case IntegerLiteral i:
				return int.Parse(i.Value);
			case NullLiteral:
				return DBNull.Value;
		}
		var t = new Translator(this, f);
		return Scalar("SELECT " + t.Expr(x), t.Params);
	}

	object Scalar(string sql, List<MySqlParameter> ps)
	{
		var rs = Query(sql, ps);
		return rs.Rows.Count == 0 ? DBNull.Value : rs.Rows[0][0];
	}

	static void Assign(Var v, object value)
	{
		v.Value = Coerce(value, v.Type, v.Length);
	}

	static object Coerce(object value, string type, string length)
	{
		if (value == null || value is DBNull)
		{
			return DBNull.Value;
		}
		try
		{
			switch (type)
			{
				case "int":
					return value is string s ? int.Parse(s.Trim()) : Convert.ToInt32(value);
				case "datetime":
					return Convert.ToDateTime(value);
				case "uniqueidentifier":
					return value is Guid ? value : new Guid(value.ToString());
			}
			// Every type except int, datetime and uniqueidentifier is kept as text cut to the
			// declared length (1 when no length is given). So bit, decimal or bigint variables
			// hold strings in this stub, where SQL Server keeps their numeric type.
			string text = value is Guid g ? g.ToString().ToUpperInvariant() : value is DateTime d ? d.ToString("MMM dd yyyy h:mmtt") : value is bool bo ? (bo ? "1" : "0") : Convert.ToString(value);
			int max = length == null ? 1 : int.Parse(length);
			return text.Length > max ? text.Substring(0, max) : text;
		}
		catch (FormatException)
		{
			throw new SqlError(245, "Conversion failed when converting the value '" + value + "' to data type " + type + ".");
		}
	}

	#endregion
}

static class StatementExtensions
{
	public static DataModificationSpecification Specification(this DataModificationStatement s)
	{
		return s switch
		{
			InsertStatement i => i.InsertSpecification,
			UpdateStatement u => u.UpdateSpecification,
			DeleteStatement d => d.DeleteSpecification,
			_ => null,
		};
	}
}
