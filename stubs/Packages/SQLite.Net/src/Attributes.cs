// Stands in for SQLite.Net-PCL's SQLite.Net.Attributes, handed on to sqlite-net-pcl's attributes.
using System;

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    public class UniqueAttribute : SQLite.UniqueAttribute
    {
    }

    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }
}
