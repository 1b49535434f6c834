namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction
{
    /// <summary>
    /// The SDK object that ZKSdkProxy forwards to: zkemkeeper's interface, as the object that
    /// hosts the SDK gives it.
    /// </summary>
    internal interface IRemoteZKSdk : zkemkeeper.IZKEM
    {
    }

    /// <summary>
    /// The SDK object made in this process.
    /// </summary>
    internal sealed class RemoteZKSdk : zkemkeeper.CZKEM, IRemoteZKSdk
    {
    }
}
