namespace TallaRen.Timex.Shared.Interfaces
{
    /// <summary>
    /// A record with large delayed values (images); tells whether one of them has been read.
    /// </summary>
    public interface IBigPropertyContain
    {
        bool IsBigPropertyLoaded { get; }
    }
}
