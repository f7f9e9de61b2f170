// A small replacement of the SimpleSQL Unity plug-in, not the real plug-in: the untyped result of
// SimpleSQLManager.QueryGeneric.
using System;
using System.Collections.Generic;

namespace SimpleSQL
{
    public class SimpleDataTable
    {
        public List<SimpleDataColumn> columns = new List<SimpleDataColumn>();
        public List<SimpleDataRow> rows = new List<SimpleDataRow>();

        /// <summary>
        /// Index of the named column (case-insensitive, as SQLite names are), or -1.
        /// </summary>
        internal int ColumnIndex(string name)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                if (string.Equals(columns[i].name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public class SimpleDataColumn
    {
        public string name;

        internal SimpleDataColumn(string name)
        {
            this.name = name;
        }
    }

    public class SimpleDataRow
    {
        private readonly SimpleDataTable _table;
        public List<object> fields = new List<object>();

        internal SimpleDataRow(SimpleDataTable table)
        {
            _table = table;
        }

        public object this[int index]
        {
            get { return fields[index]; }
        }

        public object this[string columnName]
        {
            get
            {
                int index = _table.ColumnIndex(columnName);
                if (index < 0)
                {
                    throw new KeyNotFoundException("No column named " + columnName);
                }
                return fields[index];
            }
        }
    }
}
