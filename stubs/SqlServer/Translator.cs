// Stand-in for SQL Server (not the product): turns T-SQL queries, data changes and table
// definitions into MariaDB SQL. Variables become parameters; the system catalog names the
// program reads (sysobjects, sysdatabases, OBJECT_ID, OBJECTPROPERTY) become queries on
// information_schema.
using Microsoft.SqlServer.TransactSql.ScriptDom;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Translator
{
	readonly Engine engine;
	readonly Frame frame;
	public readonly List<MySqlParameter> Params = new();

	public Translator(Engine engine, Frame frame)
	{
		this.engine = engine;
		this.frame = frame;
	}

	static SqlError Unsupported(TSqlFragment x)
	{
		return new SqlError(40000, "The stand-in does not carry out " + x.GetType().Name + ".");
	}

	public static string Q(string name)
	{
		return "`" + name.Replace("`", "``") + "`";
	}

	static string Lit(string s)
	{
		return "'" + s.Replace("'", "''") + "'";
	}

	public static string Unquote(string name)
	{
		return name.Split('.')[^1].Trim().TrimStart('[').TrimEnd(']');
	}

	string Param(object v)
	{
		string n = "@p" + Params.Count;
		Params.Add(new MySqlParameter(n, v ?? DBNull.Value));
		return n;
	}

	#region names

	public string TableName(SchemaObjectName n)
	{
		return (n.DatabaseIdentifier != null ? Q(n.DatabaseIdentifier.Value.ToLowerInvariant()) + "." : "") + Q(n.BaseIdentifier.Value);
	}

	static string SysObjects(string db)
	{
		string schema = db == null ? "DATABASE()" : Lit(db.ToLowerInvariant());
		string objects = (db == null ? "" : Q(db.ToLowerInvariant()) + ".") + "`__tsql_objects`";
		return "SELECT CRC32(LOWER(TABLE_NAME)) AS id, CAST(TABLE_NAME AS CHAR(128)) AS name, 'U' AS xtype, 'U' AS type FROM information_schema.TABLES WHERE TABLE_SCHEMA = "
			+ schema + " AND LEFT(TABLE_NAME, 2) <> '__' UNION ALL SELECT CRC32(LOWER(name)), name, type, type FROM " + objects;
	}

	const string SysDatabases = "SELECT CAST(SCHEMA_NAME AS CHAR(128)) AS name, CRC32(SCHEMA_NAME) AS dbid FROM information_schema.SCHEMATA WHERE SCHEMA_NAME NOT IN ('mysql','information_schema','performance_schema','sys')";

	string Table(TableReference t)
	{
		switch (t)
		{
			case NamedTableReference n:
				string b = n.SchemaObject.BaseIdentifier.Value;
				string alias = Q(n.Alias?.Value ?? b);
				string dbName = n.SchemaObject.DatabaseIdentifier?.Value;
				if (dbName == null && frame.Pseudo != null && frame.Pseudo.TryGetValue(b, out var pseudo))
				{
					return "(" + pseudo + ") AS " + alias;
				}
				if (b.Equals("sysobjects", StringComparison.OrdinalIgnoreCase))
				{
					return "(" + SysObjects(dbName) + ") AS " + alias;
				}
				if (b.Equals("sysdatabases", StringComparison.OrdinalIgnoreCase))
				{
					return "(" + SysDatabases + ") AS " + alias;
				}
				return TableName(n.SchemaObject) + " AS " + alias;
			case QualifiedJoin j when j.QualifiedJoinType == QualifiedJoinType.LeftOuter:
				return Table(j.FirstTableReference) + " LEFT OUTER JOIN " + Table(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
			case QueryDerivedTable d:
				return "(" + Query(d.QueryExpression) + ") AS " + Q(d.Alias.Value);
		}
		throw Unsupported(t);
	}

	#endregion

	#region queries

	public string Query(QueryExpression q)
	{
		string s;
		switch (q)
		{
			case QuerySpecification spec:
				s = Spec(spec);
				break;
			case BinaryQueryExpression b when b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union:
				s = Query(b.FirstQueryExpression) + " UNION " + (b.All ? "ALL " : "") + Query(b.SecondQueryExpression);
				break;
			default:
				throw Unsupported(q);
		}
		if (q.OrderByClause != null)
		{
			s += OrderBy(q.OrderByClause);
		}
		return s;
	}

	string Spec(QuerySpecification q)
	{
		string s = "SELECT " + string.Join(", ", q.SelectElements.Select(Element));
		if (q.FromClause != null)
		{
			s += " FROM " + string.Join(", ", q.FromClause.TableReferences.Select(Table));
		}
		if (q.WhereClause != null)
		{
			s += " WHERE " + Bool(q.WhereClause.SearchCondition);
		}
		if (q.GroupByClause != null)
		{
			s += " GROUP BY " + string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
				g is ExpressionGroupingSpecification e ? Expr(e.Expression) : throw Unsupported(g)));
		}
		return s;
	}

	string OrderBy(OrderByClause o)
	{
		return " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e => Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : "")));
	}

	string Element(SelectElement e)
	{
		switch (e)
		{
			case SelectScalarExpression s:
				return Expr(s.Expression) + (s.ColumnName != null ? " AS " + Q(s.ColumnName.Value) : "");
			case SelectStarExpression star:
				return star.Qualifier == null ? "*" : Q(star.Qualifier.Identifiers[^1].Value) + ".*";
			case SelectSetVariable v when v.AssignmentKind == AssignmentKind.Equals:
				return Expr(v.Expression);
		}
		throw Unsupported(e);
	}

	#endregion

	#region statements

	public string Statement(TSqlStatement s)
	{
		switch (s)
		{
			case InsertStatement i:
				var ins = i.InsertSpecification;
				string sql = "INSERT INTO " + TableName(((NamedTableReference)ins.Target).SchemaObject);
				if (ins.Columns.Count > 0)
				{
					sql += " (" + string.Join(", ", ins.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers[^1].Value))) + ")";
				}
				switch (ins.InsertSource)
				{
					case ValuesInsertSource v when !v.IsDefaultValues:
						return sql + " VALUES " + string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")"));
					case SelectInsertSource sel:
						return sql + " " + Query(sel.Select);
				}
				throw Unsupported(ins.InsertSource);
			case UpdateStatement u:
				var up = u.UpdateSpecification;
				if (up.FromClause != null)
				{
					throw Unsupported(up.FromClause);
				}
				return "UPDATE " + TableName(((NamedTableReference)up.Target).SchemaObject) + " SET "
					+ string.Join(", ", up.SetClauses.Select(c => c is AssignmentSetClause a && a.Variable == null && a.AssignmentKind == AssignmentKind.Equals
						? Expr(a.Column) + " = " + Expr(a.NewValue) : throw Unsupported(c)))
					+ (up.WhereClause != null ? " WHERE " + Bool(up.WhereClause.SearchCondition) : "");
			case DeleteStatement d:
				var del = d.DeleteSpecification;
				if (del.FromClause != null)
				{
					throw Unsupported(del.FromClause);
				}
				return "DELETE FROM " + TableName(((NamedTableReference)del.Target).SchemaObject)
					+ (del.WhereClause != null ? " WHERE " + Bool(del.WhereClause.SearchCondition) : "");
		}
		throw Unsupported(s);
	}

	public static string Length(DataTypeReference dt)
	{
		var ps = (dt as ParameterizedDataTypeReference)?.Parameters;
		return ps == null || ps.Count == 0 ? null : ps[0].Value;
	}

	static string ColumnType(DataTypeReference dt)
	{
		string n = dt.Name.BaseIdentifier.Value.ToLowerInvariant();
		string len = Length(dt);
		switch (n)
		{
			case "int": return "INT";
			case "bit": return "TINYINT(1)";
			case "varchar": case "nvarchar": return "VARCHAR(" + (len ?? "1") + ")";
			case "char": return "CHAR(" + (len ?? "1") + ")";
			case "datetime": return "DATETIME(3)";
			case "uniqueidentifier": return "UUID";
		}
		throw new SqlError(2715, "Column, parameter, or variable: Cannot find data type " + n + ".");
	}

	public string CreateTable(CreateTableStatement c)
	{
		var parts = new List<string>();
		var keys = new List<string>();
		foreach (var col in c.Definition.ColumnDefinitions)
		{
			string name = Q(col.ColumnIdentifier.Value);
			string def = name + " " + ColumnType(col.DataType);
			bool nullable = true;
			foreach (var cons in col.Constraints)
			{
				if (cons is NullableConstraintDefinition nc)
				{
					nullable = nc.Nullable;
				}
			}
			if (col.IdentityOptions != null)
			{
				def += " AUTO_INCREMENT";
				nullable = false;
			}
			def += nullable ? " NULL" : " NOT NULL";
			if (col.DefaultConstraint != null)
			{
				def += " DEFAULT (" + Expr(col.DefaultConstraint.Expression) + ")";
			}
			parts.Add(def);
		}
		foreach (var tc in c.Definition.TableConstraints)
		{
			if (tc is UniqueConstraintDefinition u)
			{
				keys.Add((u.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", u.Columns.Select(x => Q(x.Column.MultiPartIdentifier.Identifiers[^1].Value))) + ")");
			}
		}
		return "CREATE TABLE " + TableName(c.SchemaObjectName) + " (" + string.Join(", ", parts.Concat(keys)) + ")";
	}

	#endregion

	#region expressions

	public string Expr(ScalarExpression x)
	{
		switch (x)
		{
			case VariableReference v:
				return Param(frame.Get(v.Name).Value);
			case GlobalVariableExpression g when g.Name.Equals("@@ERROR", StringComparison.OrdinalIgnoreCase):
				return engine.Error.ToString();
			case StringLiteral s:
				return Lit(s.Value);
			case IntegerLiteral i:
				return i.Value;
			case NullLiteral:
				return "NULL";
			case ColumnReferenceExpression c:
				if (c.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard)
				{
					return c.MultiPartIdentifier == null ? "*" : Q(c.MultiPartIdentifier.Identifiers[^1].Value) + ".*";
				}
				var ids = c.MultiPartIdentifier.Identifiers;
				return ids.Count == 1 ? Q(ids[0].Value) : Q(ids[^2].Value) + "." + Q(ids[^1].Value);
			case BinaryExpression b when b.BinaryExpressionType == BinaryExpressionType.Add:
				string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
				return IsString(b.FirstExpression) || IsString(b.SecondExpression) ? "CONCAT(" + l + ", " + r + ")" : "(" + l + " + " + r + ")";
			case FunctionCall fc:
				return Function(fc);
			case RightFunctionCall rf:
				return "RIGHT(" + string.Join(", ", rf.Parameters.Select(Expr)) + ")";
			case SearchedCaseExpression sc:
				return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
					+ (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
			case ScalarSubquery sq:
				return "(" + Query(sq.QueryExpression) + ")";
		}
		throw Unsupported(x);
	}

	string Function(FunctionCall fc)
	{
		var a = fc.Parameters;
		string args = string.Join(", ", a.Select(Expr));
		string name = fc.FunctionName.Value.ToUpperInvariant();
		switch (name)
		{
			case "ISNULL": return "IFNULL(" + args + ")";
			case "GETDATE": return "NOW(3)";
			case "NEWID": return "UUID()";
			case "OBJECT_ID":
				return "(SELECT __so.__id FROM (SELECT id AS __id, name AS __name FROM (" + SysObjects(Database(a[0])) + ") AS __s) AS __so WHERE __so.__name = " + ObjectName(a[0]) + ")";
			case "OBJECTPROPERTY" when (a[1] as StringLiteral)?.Value.Equals("IsUserTable", StringComparison.OrdinalIgnoreCase) == true:
				return "(SELECT CASE WHEN __so.__xtype = 'U' THEN 1 ELSE 0 END FROM (SELECT id AS __id, xtype AS __xtype FROM (" + SysObjects(null) + ") AS __s) AS __so WHERE __so.__id = " + Expr(a[0]) + ")";
			case "COUNT": case "MAX":
				return name + "(" + args + ")";
		}
		throw new SqlError(195, "'" + fc.FunctionName.Value + "' is not a recognized built-in function name.");
	}

	/// <summary>The database part of a literal object name, or null for the current one.</summary>
	static string Database(ScalarExpression x)
	{
		var parts = (x as StringLiteral)?.Value.Split('.');
		return parts != null && parts.Length >= 3 ? parts[^3].Trim('[', ']') : null;
	}

	string ObjectName(ScalarExpression x)
	{
		return x is StringLiteral s ? Lit(Unquote(s.Value)) : "REPLACE(REPLACE(SUBSTRING_INDEX(" + Expr(x) + ", '.', -1), '[', ''), ']', '')";
	}

	bool IsString(ScalarExpression x)
	{
		switch (x)
		{
			case StringLiteral:
				return true;
			case ColumnReferenceExpression c when c.MultiPartIdentifier != null:
				return Engine.StringColumns(engine.Connection).Contains(c.MultiPartIdentifier.Identifiers[^1].Value);
			case BinaryExpression b:
				return IsString(b.FirstExpression) || IsString(b.SecondExpression);
			case FunctionCall fc:
				return fc.FunctionName.Value.Equals("ISNULL", StringComparison.OrdinalIgnoreCase) && IsString(fc.Parameters[0]);
		}
		return false;
	}

	public string Bool(BooleanExpression b)
	{
		switch (b)
		{
			case BooleanComparisonExpression c:
				string op = c.ComparisonType switch
				{
					BooleanComparisonType.Equals => " = ",
					BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => " <> ",
					_ => throw Unsupported(c),
				};
				return Expr(c.FirstExpression) + op + Expr(c.SecondExpression);
			case BooleanBinaryExpression bb:
				return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
			case BooleanNotExpression n:
				return "NOT (" + Bool(n.Expression) + ")";
			case BooleanParenthesisExpression p:
				return "(" + Bool(p.Expression) + ")";
			case BooleanIsNullExpression isNull:
				return Expr(isNull.Expression) + (isNull.IsNot ? " IS NOT NULL" : " IS NULL");
			case LikePredicate like when like.EscapeExpression == null:
				return Expr(like.FirstExpression) + (like.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(like.SecondExpression);
			case InPredicate inp when inp.Subquery != null:
				return Expr(inp.Expression) + (inp.NotDefined ? " NOT IN (" : " IN (") + Query(inp.Subquery.QueryExpression) + ")";
			case ExistsPredicate ex:
				return "EXISTS (" + Query(ex.Subquery.QueryExpression) + ")";
		}
		throw Unsupported(b);
	}

	#endregion
}
