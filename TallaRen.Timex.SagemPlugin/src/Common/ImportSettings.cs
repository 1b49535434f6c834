namespace TallaRen.Timex.SagemPlugin.Common
{
    /// <summary>
    /// What an import from the terminal takes, as the import control gives it.
    /// </summary>
    internal sealed class ImportSettings
    {
        public bool ImportEmployees { get; set; }
    }
}
