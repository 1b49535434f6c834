namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// A user as the terminal keeps him, under his enroll number (the employee's pin).
    /// </summary>
    internal class User : DataUploaderHelper.Item
    {
        public int Pin { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public int Privilege { get; set; }

        public bool Enabled { get; set; }

        public override string Key
        {
            get { return Pin.ToString(); }
        }
    }

    /// <summary>
    /// A time zone of the terminal: its index and the start and end (HHmm) of each day of the
    /// week from Sunday, as the terminal takes them.
    /// </summary>
    internal sealed class VremennayaZona : DataUploaderHelper.Item
    {
        public int Id { get; set; }

        public string Intervals { get; set; }

        public override string Key
        {
            get { return Id.ToString(); }
        }
    }
}
