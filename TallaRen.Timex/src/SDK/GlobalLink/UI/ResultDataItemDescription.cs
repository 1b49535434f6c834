namespace TallaRen.Timex.SDK.GlobalLink.UI
{
    /// <summary>
    /// One field of a trigger's result: the placeholder name operations use, as "%Area.Name%",
    /// and its text for the user.
    /// </summary>
    public sealed class ResultDataItemDescription
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
