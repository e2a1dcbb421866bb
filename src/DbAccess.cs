using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

/**
 * SQLite数据库访问（只给SqliteUtil用）
 * Table, column and operator names and the literals SqliteUtil writes (InsertInto values, the
 * UpdateInto where clause, an "in" list, the order clause) go into the SQL as given. Every other
 * value is bound as a parameter.
 */
public class DbAccess
{
	private SqliteConnection dbConnection;

	// Readers handed out since the last CloseReader, and the commands they read from. SqliteUtil
	// may leave several open and write in between, so each statement gets its own command.
	private List<SqliteDataReader> readers = new List<SqliteDataReader>();
	private List<SqliteCommand> readerCommands = new List<SqliteCommand>();

	// The save thread and the main thread share SqliteUtil's one instance.
	private readonly object syncRoot = new object();

	public DbAccess(string connectionString) {
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
	}

	/**
	 * 建表（已存在则跳过：InitDb中断后会再次执行）
	 */
	public void CreateTable(string tableName, string[] colNames, string[] colTypes) {
		StringBuilder sql = new StringBuilder("CREATE TABLE IF NOT EXISTS " + tableName + " (");
		for(int i=0; i<colNames.Length; i++) {
			sql.Append(i > 0 ? ", " : string.Empty).Append(colNames[i]).Append(" ").Append(colTypes[i]);
		}
		sql.Append(")");
		Execute(sql.ToString(), null, null);
	}

	/**
	 * 插入一行：values是SqliteUtil写好的SQL字面量（文本已带引号）
	 */
	public void InsertInto(string tableName, string[] values) {
		Execute("INSERT INTO " + tableName + " VALUES (" + string.Join(", ", values) + ")", null, null);
	}

	/**
	 * 更新：值作为参数，whereClause原样使用
	 */
	public void UpdateInto(string tableName, string[] cols, string[] values, string whereClause) {
		StringBuilder sql = new StringBuilder("UPDATE " + tableName + " SET ");
		for(int i=0; i<cols.Length; i++) {
			sql.Append(i > 0 ? ", " : string.Empty).Append(cols[i]).Append(" = @s").Append(i);
		}
		sql.Append(" WHERE ").Append(whereClause);
		Execute(sql.ToString(), "@s", values);
	}

	/**
	 * 删除：条件用AND连接，值可带SqliteUtil的引号，去掉后作为参数
	 */
	public void Delete(string tableName, string[] cols, string[] values) {
		string[] plain = new string[values.Length];
		for(int i=0; i<values.Length; i++) {
			plain[i] = Unquote(values[i]);
		}
		StringBuilder sql = new StringBuilder("DELETE FROM " + tableName);
		AppendWhere(sql, cols, null, plain);
		Execute(sql.ToString(), "@w", plain);
	}

	public SqliteDataReader SelectNoWhere(string tableName, string[] items) {
		return Query("SELECT " + string.Join(", ", items) + " FROM " + tableName, null, null, -1);
	}

	public SqliteDataReader SelectWhere(string tableName, string[] items, string[] cols, string[] operations, string[] values) {
		return SelectWhereOrderLimit(tableName, items, cols, operations, values, null, -1);
	}

	public SqliteDataReader SelectWhereLimit(string tableName, string[] items, string[] cols, string[] operations, string[] values, int limit) {
		return SelectWhereOrderLimit(tableName, items, cols, operations, values, null, limit);
	}

	/**
	 * 条件查询：orderClause原样拼在WHERE之后（如" order by doneTime desc"），limit小于0时不限
	 */
	public SqliteDataReader SelectWhereOrderLimit(string tableName, string[] items, string[] cols, string[] operations, string[] values, string orderClause, int limit) {
		StringBuilder sql = new StringBuilder("SELECT " + string.Join(", ", items) + " FROM " + tableName);
		string[] bound = AppendWhere(sql, cols, operations, values);
		if(orderClause != null) {
			sql.Append(orderClause);
		}
		if(limit >= 0) {
			sql.Append(" LIMIT @limit");
		}
		return Query(sql.ToString(), "@w", bound, limit);
	}

	/**
	 * 关闭自上次以来打开的所有reader
	 */
	public void CloseReader() {
		lock(syncRoot) {
			for(int i=0; i<readers.Count; i++) {
				readers[i].Close();
			}
			for(int i=0; i<readerCommands.Count; i++) {
				readerCommands[i].Dispose();
			}
			readers.Clear();
			readerCommands.Clear();
		}
	}

	/**
	 * 关闭数据库连接（可重复调用）
	 */
	public void CloseSqlConnection() {
		lock(syncRoot) {
			CloseReader();
			if(dbConnection != null) {
				dbConnection.Close();
				dbConnection.Dispose();
				dbConnection = null;
			}
		}
	}

	// Appends " WHERE c0 op0 @w0 AND ..." and returns the values to bind by index. An "in" or
	// "not in" value is a complete SQL list that SqliteUtil builds, so it goes in as given and
	// binds nothing.
	private static string[] AppendWhere(StringBuilder sql, string[] cols, string[] operations, string[] values) {
		string[] bound = new string[values.Length];
		for(int i=0; i<cols.Length; i++) {
			string op = operations == null ? "=" : operations[i].Trim();
			sql.Append(i == 0 ? " WHERE " : " AND ").Append(cols[i]).Append(" ").Append(op).Append(" ");
			if(op.Equals("in", StringComparison.OrdinalIgnoreCase) || op.Equals("not in", StringComparison.OrdinalIgnoreCase)) {
				sql.Append(values[i]);
			} else {
				sql.Append("@w").Append(i);
				bound[i] = values[i];
			}
		}
		return bound;
	}

	// 'it''s' -> it's. Bare values (numbers) come back as they are.
	private static string Unquote(string value) {
		if(value != null && value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'') {
			return value.Substring(1, value.Length - 2).Replace("''", "'");
		}
		return value;
	}

	private SqliteCommand NewCommand(string sql, string prefix, string[] values) {
		if(dbConnection == null) {
			throw new InvalidOperationException("DbAccess: the connection is closed");
		}
		SqliteCommand cmd = new SqliteCommand(sql, dbConnection);
		if(values != null) {
			for(int i=0; i<values.Length; i++) {
				if(values[i] != null) {
					cmd.Parameters.Add(new SqliteParameter(prefix + i, values[i]));
				}
			}
		}
		return cmd;
	}

	private void Execute(string sql, string prefix, string[] values) {
		lock(syncRoot) {
			using(SqliteCommand cmd = NewCommand(sql, prefix, values)) {
				cmd.ExecuteNonQuery();
			}
		}
	}

	private SqliteDataReader Query(string sql, string prefix, string[] values, int limit) {
		lock(syncRoot) {
			SqliteCommand cmd = NewCommand(sql, prefix, values);
			if(limit >= 0) {
				cmd.Parameters.Add(new SqliteParameter("@limit", limit));
			}
			SqliteDataReader reader = cmd.ExecuteReader();
			readers.Add(reader);
			readerCommands.Add(cmd);
			return reader;
		}
	}
}
