using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// Tests that use the process's XPO store (InMemoryDataStore.Default) join this collection, so
    /// they run one after another; each starts with InMemoryDataStore.Default.Reset().
    /// </summary>
    [CollectionDefinition("DataStore")]
    public sealed class DataStoreCollection
    {
    }
}
