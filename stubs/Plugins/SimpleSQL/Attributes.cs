// A small replacement of the SimpleSQL Unity plug-in, not the real plug-in: its column attributes,
// derived from sqlite-net's. Only queries are run (the game never inserts, updates or creates
// tables through the mapping), so nothing reads them; sqlite-net itself only acts on its own
// attribute types.
using System;

namespace SimpleSQL
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : SQLite.PrimaryKeyAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : SQLite.AutoIncrementAttribute
    {
    }
}
