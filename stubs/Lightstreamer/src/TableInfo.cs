// Stand-in for Lightstreamer.DotNet.Client.SimpleTableInfo and ExtendedTableInfo of the Lightstreamer
// .NET client library: the description of a table to subscribe. Only the members Swan.Api.Client uses.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>A table given by a group name (or space-separated item names) and a schema string (field names separated by spaces).</summary>
    public class SimpleTableInfo
    {
        public SimpleTableInfo(string group, string mode, string schema, bool snapshot)
        {
            Group = group;
            Mode = mode;
            Schema = schema;
            Snapshot = snapshot;
        }

        public string Group { get; private set; }
        public string Schema { get; private set; }
        public string DataAdapter { get; set; }
        public double RequestedMaxFrequency { get; set; }

        internal string Mode { get; private set; }
        internal bool Snapshot { get; private set; }
    }

    /// <summary>A table given by item names and field names; Group and Schema are them joined with spaces.</summary>
    public class ExtendedTableInfo : SimpleTableInfo
    {
        public ExtendedTableInfo(string[] items, string mode, string[] fields, bool snapshot)
            : base(string.Join(" ", items), mode, string.Join(" ", fields), snapshot)
        {
            Items = items;
        }

        internal string[] Items { get; private set; }
    }
}
