using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;
using LicenseTypes = GarsaNex.LanteTro.PDF.LicenseManager.Enum.LicenseType;
using Manager = GarsaNex.LanteTro.PDF.LicenseManager.LicenseManager;

namespace Tests.LicenseManager
{
    /// <summary>
    /// The licence manager asks the licence server at its configured local address
    /// (net.tcp://127.0.0.1:8733/ClientServer); there is no Setting.xml, so no key is stored.
    /// </summary>
    public class LicenseManagerTests
    {
        private const int ServerPort = 8733;

        private static Manager NewManager()
        {
            return new Manager("LanteTroPDF", "40023", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Setting.xml"));
        }

        [Fact]
        public async Task AsksTheConfiguredServer_BrokenConnectionMeansNoLicence()
        {
            var listener = new TcpListener(IPAddress.Loopback, ServerPort);
            listener.Start();
            try
            {
                Task<bool> asked = listener.AcceptTcpClientAsync().ContinueWith(t => { t.Result.Close(); return true; });
                Manager manager = NewManager();
                Assert.Same(asked, await Task.WhenAny(asked, Task.Delay(10000)));
                Assert.False(manager.IsLicense);
                Assert.Equal(LicenseTypes.None, manager.LicenseType);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RefusedByTheLicenceServer_NoLicence()
        {
            using (LicenseServer.Program.Start(new Uri("net.tcp://127.0.0.1:" + ServerPort + "/ClientServer")))
            {
                Manager manager = NewManager();
                Assert.False(manager.IsLicense);
                Assert.False(manager.IsSingleLinces);
                Assert.Null(manager.isTrail);
            }
        }
    }
}
