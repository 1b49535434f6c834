using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The one record of what the database is: its schema version, the build of the program that last
    /// patched it, and its encrypted id.
    /// </summary>
    public sealed class DatabaseVersionXPO : XPObject
    {
        private int version;
        private int build;
        private string databaseId;

        public DatabaseVersionXPO(Session session) : base(session) { }

        public int Version
        {
            get { return version; }
            set { SetPropertyValue(nameof(Version), ref version, value); }
        }

        public int Build
        {
            get { return build; }
            set { SetPropertyValue(nameof(Build), ref build, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string DatabaseId
        {
            get { return databaseId; }
            set { SetPropertyValue(nameof(DatabaseId), ref databaseId, value); }
        }

        /// <summary>
        /// The database's record; a database that has none gets it (stored with the session's commit).
        /// </summary>
        public static DatabaseVersionXPO GetDBInfo(Session session)
        {
            return session.FindObject<DatabaseVersionXPO>(PersistentCriteriaEvaluationBehavior.InTransaction, null)
                   ?? new DatabaseVersionXPO(session);
        }
    }
}
