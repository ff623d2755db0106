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
			case QualifiedJoin j:
				string kind = j.QualifiedJoinType switch
				{
					QualifiedJoinType.Inner => " INNER JOIN ",
					QualifiedJoinType.LeftOuter => " LEFT OUTER JOIN ",
					QualifiedJoinType.RightOuter => " RIGHT OUTER JOIN ",
					_ => throw Unsupported(j),
				};
				return Table(j.FirstTableReference) + kind + Table(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
			case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
				return Table(u.FirstTableReference) + " CROSS JOIN " + Table(u.SecondTableReference);
			case QueryDerivedTable d:
				return "(" + Query(d.QueryExpression) + ") AS " + Q(d.Alias.Value);
			case JoinParenthesisTableReference p:
				return "(" + Table(p.Join) + ")";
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
			case QueryParenthesisExpression p:
				s = "(" + Query(p.QueryExpression) + ")";
				break;
			default:
				throw Unsupported(q);
		}
		if (q.OrderByClause != null)
		{
			s += OrderBy(q.OrderByClause);
		}
		if (q is QuerySpecification qs && qs.TopRowFilter != null)
		{
			if (qs.TopRowFilter.Percent)
			{
				throw Unsupported(qs.TopRowFilter);
			}
			var top = qs.TopRowFilter.Expression;
			while (top is ParenthesisExpression pe)
			{
				top = pe.Expression;
			}
			s += " LIMIT " + Expr(top);
		}
		return s;
	}

	string Spec(QuerySpecification q)
	{
		string s = "SELECT " + (q.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "")
			+ string.Join(", ", q.SelectElements.Select(Element));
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
		if (q.HavingClause != null)
		{
			s += " HAVING " + Bool(q.HavingClause.SearchCondition);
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
		return ps == null || ps.Count == 0 ? null : ps[0] is MaxLiteral ? "max" : ps[0].Value;
	}

	static string ColumnType(DataTypeReference dt)
	{
		string n = dt.Name.BaseIdentifier.Value.ToLowerInvariant();
		var ps = (dt as ParameterizedDataTypeReference)?.Parameters;
		string len = Length(dt);
		switch (n)
		{
			case "int": return "INT";
			case "bigint": return "BIGINT";
			case "smallint": return "SMALLINT";
			case "tinyint": return "TINYINT UNSIGNED";
			case "bit": return "TINYINT(1)";
			case "varchar": case "nvarchar": return len == "max" ? "LONGTEXT" : "VARCHAR(" + (len ?? "1") + ")";
			case "char": case "nchar": return "CHAR(" + (len ?? "1") + ")";
			case "text": case "ntext": return "LONGTEXT";
			case "datetime": case "smalldatetime": case "datetime2": return "DATETIME(3)";
			case "date": return "DATE";
			case "uniqueidentifier": return "UUID";
			case "decimal": case "numeric": return "DECIMAL(" + (len ?? "18") + "," + (ps != null && ps.Count > 1 ? ps[1].Value : "0") + ")";
			case "money": return "DECIMAL(19,4)";
			case "float": case "real": return "DOUBLE";
			case "varbinary": case "binary": case "image": return "LONGBLOB";
		}
		throw new SqlError(2715, "Column, parameter, or variable: Cannot find data type " + n + ".");
	}

	static string CastType(DataTypeReference dt)
	{
		string n = dt.Name.BaseIdentifier.Value.ToLowerInvariant();
		string len = Length(dt);
		if (Engine.IsChar(n))
		{
			return len == null || len == "max" ? "CHAR" : "CHAR(" + len + ")";
		}
		switch (n)
		{
			case "int": case "bigint": case "smallint": case "tinyint": case "bit": return "SIGNED";
			case "uniqueidentifier": return "CHAR(36)";
			case "float": case "real": return "DOUBLE";
		}
		return ColumnType(dt);
	}

	public string CreateTable(CreateTableStatement c)
	{
		var parts = new List<string>();
		var keys = new List<string>();
		string identity = null;
		bool keyed = false;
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
				else if (cons is UniqueConstraintDefinition uc)
				{
					keys.Add((uc.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + name + ")");
					keyed |= uc.IsPrimaryKey;
					nullable &= !uc.IsPrimaryKey;
				}
			}
			if (col.IdentityOptions != null)
			{
				def += " AUTO_INCREMENT";
				identity = name;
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
				keyed |= u.IsPrimaryKey;
			}
		}
		if (identity != null && !keyed)
		{
			keys.Add("KEY (" + identity + ")");
		}
		if (Params.Count > 0)
		{
			throw new SqlError(40000, "Variables are not allowed in a table definition.");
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
			case GlobalVariableExpression g:
				switch (g.Name.ToUpperInvariant())
				{
					case "@@ERROR": return engine.Error.ToString();
					case "@@ROWCOUNT": return engine.RowCount.ToString();
					case "@@IDENTITY": return engine.Identity.ToString();
				}
				throw Unsupported(g);
			case StringLiteral s:
				return Lit(s.Value);
			case IntegerLiteral or NumericLiteral or RealLiteral or MoneyLiteral:
				return ((Literal)x).Value;
			case NullLiteral:
				return "NULL";
			case ColumnReferenceExpression c:
				if (c.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard)
				{
					return c.MultiPartIdentifier == null ? "*" : Q(c.MultiPartIdentifier.Identifiers[^1].Value) + ".*";
				}
				var ids = c.MultiPartIdentifier.Identifiers;
				return ids.Count == 1 ? Q(ids[0].Value) : Q(ids[^2].Value) + "." + Q(ids[^1].Value);
			case ParenthesisExpression p:
				return "(" + Expr(p.Expression) + ")";
			case UnaryExpression u:
				return (u.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "~" : "") + Expr(u.Expression);
			case BinaryExpression b:
				string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
				switch (b.BinaryExpressionType)
				{
					case BinaryExpressionType.Add:
						return IsString(b.FirstExpression) || IsString(b.SecondExpression) ? "CONCAT(" + l + ", " + r + ")" : "(" + l + " + " + r + ")";
					case BinaryExpressionType.Subtract: return "(" + l + " - " + r + ")";
					case BinaryExpressionType.Multiply: return "(" + l + " * " + r + ")";
					case BinaryExpressionType.Divide: return "(" + l + " / " + r + ")";
					case BinaryExpressionType.Modulo: return "(" + l + " % " + r + ")";
				}
				throw Unsupported(b);
			case FunctionCall fc:
				return Function(fc);
			case LeftFunctionCall lf:
				return "LEFT(" + string.Join(", ", lf.Parameters.Select(Expr)) + ")";
			case RightFunctionCall rf:
				return "RIGHT(" + string.Join(", ", rf.Parameters.Select(Expr)) + ")";
			case CastCall cc:
				return "CAST(" + Expr(cc.Parameter) + " AS " + CastType(cc.DataType) + ")";
			case ConvertCall cv:
				return "CAST(" + Expr(cv.Parameter) + " AS " + CastType(cv.DataType) + ")";
			case CoalesceExpression co:
				return "COALESCE(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
			case NullIfExpression ni:
				return "NULLIF(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
			case SearchedCaseExpression sc:
				return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
					+ (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
			case SimpleCaseExpression sc:
				return "CASE " + Expr(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
					+ (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
			case ScalarSubquery sq:
				return "(" + Query(sq.QueryExpression) + ")";
			case ParameterlessCall pc when pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp:
				return "NOW(3)";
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
			case "LEN": return "CHAR_LENGTH(RTRIM(" + args + "))";
			case "DATALENGTH": return "LENGTH(" + args + ")";
			case "CHARINDEX": return "LOCATE(" + args + ")";
			case "SCOPE_IDENTITY": return engine.Identity.ToString();
			case "COUNT": return "COUNT(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + args + ")";
			case "OBJECT_ID":
				return "(SELECT __so.__id FROM (SELECT id AS __id, name AS __name FROM (" + SysObjects(Database(a[0])) + ") AS __s) AS __so WHERE __so.__name = " + ObjectName(a[0]) + ")";
			case "OBJECTPROPERTY":
				string type = (a[1] as StringLiteral)?.Value.ToUpperInvariant() switch
				{
					"ISUSERTABLE" => "U",
					"ISPROCEDURE" => "P",
					"ISTRIGGER" => "TR",
					_ => throw Unsupported(a[1]),
				};
				return "(SELECT CASE WHEN __so.__xtype = '" + type + "' THEN 1 ELSE 0 END FROM (SELECT id AS __id, xtype AS __xtype FROM (" + SysObjects(null) + ") AS __s) AS __so WHERE __so.__id = " + Expr(a[0]) + ")";
			case "SUBSTRING": case "UPPER": case "LOWER": case "LTRIM": case "RTRIM": case "REPLACE":
			case "ABS": case "ROUND": case "FLOOR": case "CEILING": case "MAX": case "MIN": case "SUM": case "AVG":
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
			case VariableReference v:
				return Engine.IsChar(frame.Get(v.Name).Type);
			case ColumnReferenceExpression c when c.MultiPartIdentifier != null:
				return Engine.StringColumns(engine.Connection).Contains(c.MultiPartIdentifier.Identifiers[^1].Value);
			case ParenthesisExpression p:
				return IsString(p.Expression);
			case BinaryExpression b:
				return b.BinaryExpressionType == BinaryExpressionType.Add && (IsString(b.FirstExpression) || IsString(b.SecondExpression));
			case FunctionCall fc:
				string n = fc.FunctionName.Value.ToUpperInvariant();
				return n is "ISNULL" ? IsString(fc.Parameters[0]) : n is "SUBSTRING" or "UPPER" or "LOWER" or "LTRIM" or "RTRIM" or "REPLACE";
			case LeftFunctionCall or RightFunctionCall:
				return true;
			case CastCall cc:
				return Engine.IsChar(cc.DataType.Name.BaseIdentifier.Value.ToLowerInvariant());
			case ConvertCall cv:
				return Engine.IsChar(cv.DataType.Name.BaseIdentifier.Value.ToLowerInvariant());
			case CoalesceExpression co:
				return IsString(co.Expressions[0]);
			case SearchedCaseExpression sc:
				return IsString(sc.WhenClauses[0].ThenExpression);
			case SimpleCaseExpression sc:
				return IsString(sc.WhenClauses[0].ThenExpression);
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
					BooleanComparisonType.GreaterThan => " > ",
					BooleanComparisonType.LessThan => " < ",
					BooleanComparisonType.GreaterThanOrEqualTo or BooleanComparisonType.NotLessThan => " >= ",
					BooleanComparisonType.LessThanOrEqualTo or BooleanComparisonType.NotGreaterThan => " <= ",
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
			case LikePredicate like:
				return Expr(like.FirstExpression) + (like.NotDefined ? " NOT LIKE " : " LIKE ") + Expr(like.SecondExpression)
					+ (like.EscapeExpression != null ? " ESCAPE " + Expr(like.EscapeExpression) : "");
			case InPredicate inp:
				return Expr(inp.Expression) + (inp.NotDefined ? " NOT IN (" : " IN (")
					+ (inp.Subquery != null ? Query(inp.Subquery.QueryExpression) : string.Join(", ", inp.Values.Select(Expr))) + ")";
			case ExistsPredicate ex:
				return "EXISTS (" + Query(ex.Subquery.QueryExpression) + ")";
			case BooleanTernaryExpression t:
				return Expr(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
					+ Expr(t.SecondExpression) + " AND " + Expr(t.ThirdExpression);
		}
		throw Unsupported(b);
	}

	#endregion
}
