using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace GarsaNex.LanteTro.PDF.LicenseManager.ClientService
{
    /// <summary>
    /// Activation request of <see cref="IControllerServer.CheckNewLicense"/>.
    /// </summary>
    [DataContract(Name = "Activation")]
    public class Activation
    {
        [DataMember] public string ProductId { get; set; }
        [DataMember] public string ProductKey { get; set; }
        [DataMember] public string SystemInfo { get; set; }
        [DataMember] public string ActivationKey { get; set; }
    }

    /// <summary>
    /// Client proxy of the duplex licence service <see cref="IClientServer"/>; server calls come
    /// back through the <see cref="IClientServerCallback"/> in the instance context.
    /// </summary>
    public class ClientServerClient : DuplexClientBase<IClientServer>, IClientServer
    {
        public ClientServerClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
            : base(callbackInstance, binding, remoteAddress)
        {
        }

        public bool Connect(out int? licenseType, out int? remainDays, Client c)
        {
            return Channel.Connect(out licenseType, out remainDays, c);
        }

        public void Disconnect(string IpAddress)
        {
            Channel.Disconnect(IpAddress);
        }

        public void KeepConnection(Client c)
        {
            Channel.KeepConnection(c);
        }

        public bool Register(string productId, string productKey, string systemInfo)
        {
            return Channel.Register(productId, productKey, systemInfo);
        }

        public bool RegisterWithUpdateURL(out string updateURL, string productId, string productKey, string systemInfo)
        {
            return Channel.RegisterWithUpdateURL(out updateURL, productId, productKey, systemInfo);
        }
    }
}
