// Stand-in for the licence server (not the real one): it hosts the licence contracts of
// GarsaNex.LanteTro.PDF.LicenseManager.ClientService on this machine and refuses every request.
using System;
using System.ServiceModel;
using System.Threading;
using GarsaNex.LanteTro.PDF.LicenseManager.ClientService;

namespace LicenseServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class RefusingLicenseServer : IClientServer, IControllerServer
    {
        private const string Refused = "This licence server grants no licence.";

        /// <summary>Number of licence and registration requests refused so far.</summary>
        public static int RefusedRequests;

        public bool Connect(out int? licenseType, out int? remainDays, Client c) { RefusedRequests++; licenseType = null; remainDays = 0; return false; }
        public void Disconnect(string IpAddress) { }
        public void KeepConnection(Client c) { }
        public bool Register(string productId, string productKey, string systemInfo) { return false; }
        public bool RegisterWithUpdateURL(out string updateURL, string productId, string productKey, string systemInfo) { RefusedRequests++; updateURL = null; return false; }

        public Product[] ListProducts() { return new Product[0]; }
        public License GetLicense(string productId, string Key) { return null; }
        public Client[] GetClientsActivities(string productId, string Key, ClientStatus status, DateTime? startDate, DateTime? endDate) { return new Client[0]; }
        public bool IsActivate(out string error) { error = Refused; return false; }
        public License[] GetLicenses() { return new License[0]; }
        public string GetSystemInfo() { return string.Empty; }
        public bool CheckNewLicense(out string error, Activation act) { error = Refused; return false; }
        public bool DeactivateLicense(string productId, string key) { return false; }
        public bool ChangeTimeOut(string productId, string key, int timeout) { return false; }
        public bool Subscribe(string IpAddress) { return false; }
        public void UnSubscribe(string IpAddress) { }
    }

    public static class Program
    {
        /// <summary>
        /// Serves at args[0], by default the address the licence client is set to
        /// (net.tcp://127.0.0.1:8733/ClientServer), until Enter is pressed.
        /// </summary>
        public static void Main(string[] args)
        {
            var address = new Uri(args.Length > 0 ? args[0] : "net.tcp://127.0.0.1:8733/ClientServer");
            using (var host = Start(address))
            {
                Console.WriteLine("Licence server stand-in (refuses every request) at " + address);
                if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Opens the stand-in at address; disposing the host stops it.
        /// </summary>
        public static IDisposable Start(Uri address)
        {
            var host = new ServiceHost(typeof(RefusingLicenseServer), address);
            var binding = new NetTcpBinding(SecurityMode.None);
            host.AddServiceEndpoint(typeof(IClientServer), binding, "");
            host.AddServiceEndpoint(typeof(IControllerServer), binding, "Controller");
            host.Open();
            return host;
        }
    }
}
