// A small replacement of the SimpleSQL Unity plug-in, not the real plug-in: only the members the
// game calls, written from its callers. The work is handed to the NuGet package sqlite-net-pcl.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SimpleSQL
{
    /// <summary>
    /// The database component. Its settings are set (in the inspector, or by code as Singleton.InitDB
    /// does) before its GameObject is activated; Awake then prepares the working copy under
    /// Application.persistentDataPath and opens it.
    ///
    /// The working copy is made from databaseFile's bytes: an SQLite 3 file is copied as it is; any
    /// other bytes are read as UTF-8 SQL text (schema and rows, e.g. Assets/Bundles/db/_db.sql) and the
    /// database file is built by running that text. An existing working copy is kept unless
    /// overwriteIfExists is set.
    /// </summary>
    public class SimpleSQLManager : MonoBehaviour
    {
        public TextAsset databaseFile;
        public bool changeWorkingName;
        public string workingName;
        public bool overwriteIfExists;
        public bool debugTrace;

        private SQLite.SQLiteConnection _db;
        private string _path;

        void Awake()
        {
            if (databaseFile == null)
            {
                // Not set up yet: the first query opens the database once databaseFile is set.
                return;
            }
            Open();
        }

        void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// Rows of the query mapped onto T by column name (case-insensitive); columns without a
        /// property are skipped and properties without a column keep their default.
        /// </summary>
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return Connection.Query<T>(sql, args);
        }

        /// <summary>
        /// The first row of the query, or default(T) with recordExists false when there is none.
        /// </summary>
        public T QueryFirstRecord<T>(out bool recordExists, string sql, params object[] args) where T : new()
        {
            foreach (T row in Connection.DeferredQuery<T>(sql, args))
            {
                recordExists = true;
                return row;
            }
            recordExists = false;
            return default(T);
        }

        /// <summary>
        /// Rows of the query as plain values (long, double, string, byte[] or null), with the
        /// column names of the result.
        /// </summary>
        public SimpleDataTable QueryGeneric(string sql)
        {
            SQLite.SQLiteConnection db = Connection;
            Trace(sql);
            SimpleDataTable table = new SimpleDataTable();
            SQLitePCL.sqlite3_stmt stmt = SQLite.SQLite3.Prepare2(db.Handle, sql);
            try
            {
                int count = SQLite.SQLite3.ColumnCount(stmt);
                for (int i = 0; i < count; i++)
                {
                    table.columns.Add(new SimpleDataColumn(SQLite.SQLite3.ColumnName16(stmt, i)));
                }
                SQLite.SQLite3.Result r;
                while ((r = SQLite.SQLite3.Step(stmt)) == SQLite.SQLite3.Result.Row)
                {
                    SimpleDataRow row = new SimpleDataRow(table);
                    for (int i = 0; i < count; i++)
                    {
                        row.fields.Add(ReadValue(stmt, i));
                    }
                    table.rows.Add(row);
                }
                if (r != SQLite.SQLite3.Result.Done)
                {
                    throw SQLite.SQLiteException.New(r, SQLite.SQLite3.GetErrmsg(db.Handle));
                }
            }
            finally
            {
                SQLite.SQLite3.Finalize(stmt);
            }
            return table;
        }

        /// <summary>
        /// Runs a statement with '?' parameters; returns the number of rows changed.
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            return Connection.Execute(sql, args);
        }

        public void Close()
        {
            if (_db != null)
            {
                _db.Close();
                _db = null;
            }
        }

        public void Dispose()
        {
            if (_db != null)
            {
                _db.Dispose();
                _db = null;
            }
        }

        private SQLite.SQLiteConnection Connection
        {
            get
            {
                if (_db == null)
                {
                    Open();
                }
                _db.Trace = debugTrace;
                return _db;
            }
        }

        private void Open()
        {
            if (_db != null)
            {
                return;
            }
            if (_path == null)
            {
                _path = PrepareWorkingCopy();
            }

            _db = new SQLite.SQLiteConnection(_path);
            _db.Tracer = line => Debug.Log(line);
            _db.Trace = debugTrace;
            if (debugTrace)
            {
                Debug.Log("SimpleSQL: opened " + _path);
            }
        }

        /// <summary>
        /// Done once: after Close or Dispose, the next query opens the same working copy again.
        /// </summary>
        private string PrepareWorkingCopy()
        {
            if (databaseFile == null)
            {
                throw new InvalidOperationException("SimpleSQLManager: databaseFile is not set");
            }

            string name = changeWorkingName && workingName != null && workingName.Trim().Length > 0
                ? workingName.Trim()
                : (string.IsNullOrEmpty(databaseFile.name) ? "database" : databaseFile.name) + ".bytes";
            string dir = Application.persistentDataPath;
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);

            if (overwriteIfExists || !File.Exists(path))
            {
                byte[] bytes = databaseFile.bytes;
                if ((bytes == null || bytes.Length == 0) && databaseFile.text != null)
                {
                    bytes = Encoding.UTF8.GetBytes(databaseFile.text);
                }
                WriteWorkingCopy(bytes ?? new byte[0], path);
            }
            return path;
        }

        private void Trace(string sql)
        {
            if (debugTrace)
            {
                Debug.Log("Executing Query: " + sql);
            }
        }

        private static object ReadValue(SQLitePCL.sqlite3_stmt stmt, int i)
        {
            switch (SQLite.SQLite3.ColumnType(stmt, i))
            {
                case SQLite.SQLite3.ColType.Integer:
                    return SQLite.SQLite3.ColumnInt64(stmt, i);
                case SQLite.SQLite3.ColType.Float:
                    return SQLite.SQLite3.ColumnDouble(stmt, i);
                case SQLite.SQLite3.ColType.Text:
                    return SQLite.SQLite3.ColumnString(stmt, i);
                case SQLite.SQLite3.ColType.Blob:
                    return SQLite.SQLite3.ColumnByteArray(stmt, i);
                default:
                    return null;
            }
        }

        private static readonly byte[] SqliteHeader = Encoding.ASCII.GetBytes("SQLite format 3\0");

        private static bool IsSqliteFile(byte[] bytes)
        {
            if (bytes.Length < SqliteHeader.Length)
            {
                return false;
            }
            for (int i = 0; i < SqliteHeader.Length; i++)
            {
                if (bytes[i] != SqliteHeader[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the working copy: an SQLite file as it is, SQL text by running it into a new
        /// database. The file is made beside the target and moved in whole.
        /// </summary>
        private static void WriteWorkingCopy(byte[] bytes, string path)
        {
            string temp = path + ".new";
            if (File.Exists(temp))
            {
                File.Delete(temp);
            }

            if (IsSqliteFile(bytes))
            {
                File.WriteAllBytes(temp, bytes);
            }
            else
            {
                string sql = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
                using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(temp))
                {
                    string error;
                    int rc = SQLitePCL.raw.sqlite3_exec(db.Handle, sql, out error);
                    if (rc != SQLitePCL.raw.SQLITE_OK)
                    {
                        throw SQLite.SQLiteException.New((SQLite.SQLite3.Result)rc, "SimpleSQL: building the database failed: " + error);
                    }
                }
            }

            File.Copy(temp, path, true);
            File.Delete(temp);
        }
    }
}
