using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TallaRen.Timex.Common.DBObserver.WSDL
{
    /// <summary>
    /// The contract of the device cache service of the Timex service (net.pipe on the service's
    /// computer): the value kept under a key, such as a device's second-channel state under its id.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "ICacheService")]
    public interface ICacheService
    {
        [OperationContract]
        string Get(string key);
    }

    /// <summary>
    /// WCF client of the device cache service.
    /// </summary>
    public class CacheServiceClient : ClientBase<ICacheService>, ICacheService
    {
        public CacheServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string Get(string key)
        {
            return this.Channel.Get(key);
        }
    }
}
