/*
 * Stores a job title together with the ids it was imported under and a free-text comment. ToString
 * shows the name, so anything that prints a post displays its title.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's post (job title).
    /// </summary>
    public sealed class PostXPO : XPObject
    {
        private string comment;
        private string externalSystemID;
        private string integrationID;
        private string name;

        public PostXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// The system the post was imported from, and its id there.
        /// </summary>
        public string ExternalSystemID
        {
            get { return externalSystemID; }
            set { SetPropertyValue(nameof(ExternalSystemID), ref externalSystemID, value); }
        }

        public string IntegrationID
        {
            get { return integrationID; }
            set { SetPropertyValue(nameof(IntegrationID), ref integrationID, value); }
        }

        /// <summary>
        /// Unlimited size makes the column a large text type, so a long comment is not cut at XPO's
        /// default string length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        public override string ToString()
        {
            // A post that has no name yet prints as an empty string, not null, so callers that
            // concatenate or measure the text do not fail.
            return Name ?? string.Empty;
        }
    }
}
