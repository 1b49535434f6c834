using System.Resources;

namespace TallaRen.Timex.Shared.Resources
{
    /// <summary>
    /// The texts of Strings.resx (Russian, the product's default language).
    /// </summary>
    internal static class Strings
    {
        public static readonly ResourceManager ResourceManager = new ResourceManager("TallaRen.Timex.Shared.Resources.Strings", typeof(Strings).Assembly);
    }
}
