namespace TallaRen.Timex.SDKInternal.Attributes
{
    using System;

    /// <summary>
    /// Attribute for implemented restriction in WCF
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RestrictionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RestrictionAttribute"/> class. 
        /// Attribute for implemented restriction in WCF
        /// </summary>
        /// <param name="restrictionName">
        /// The restriction name.
        /// </param>
        public RestrictionAttribute(string restrictionName)
        {
            // The name is stored as given; null and empty values are not rejected here.
            this.RestrictionName = restrictionName;
        }

        /// <summary>
        /// Gets or sets the restriction name.
        /// </summary>
        public string RestrictionName { get; set; }
    }
}
