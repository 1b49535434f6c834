// Stand-in for DevExpress XPO: XpoDefault, where a program points the data layer of its sessions at a database. The
// stand-in's only store is the in-memory one of the process (InMemoryDataStore.Default); it has no SQL engine, so a
// database's connection string, SQL Server's included, is refused.
using System;

namespace DevExpress.Xpo
{
    /// <summary>
    /// A data layer over a database (the stand-in makes none).
    /// </summary>
    public interface IDataLayer
    {
    }

    public static class XpoDefault
    {
        public static IDataLayer DataLayer { get; set; }

        public static IDataLayer GetDataLayer(string connectionString, DB.AutoCreateOption autoCreateOption) =>
            throw new NotSupportedException("The in-memory XPO store has no SQL engine: it cannot open the database of a connection string.");
    }
}

namespace DevExpress.Xpo.DB
{
    /// <summary>
    /// What a data layer may create in its database.
    /// </summary>
    public enum AutoCreateOption
    {
        None
    }
}
