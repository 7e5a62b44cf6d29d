/*
 * The tests build licence managers over a settings path in a new temp folder that is never
 * created, so no key is stored. They run the manager against a bare TCP listener, a local licence
 * server that refuses every key, the activation wizard's Next steps, and no listener at all.
 * Checks read the manager's licence state and the server's count of refused requests.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GarsaNex.LanteTro.PDF.LicenseManager;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LicenseServer;
using Microsoft.Practices.Prism.Commands;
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
        /// <summary>
        /// Every test that reaches a server uses this one port; xUnit runs the tests of a class one
        /// at a time, so they do not contend for it.
        /// </summary>
        private const int ServerPort = 8733;

        private static Manager NewManager()
        {
            // A fresh Guid folder on each call keeps any Setting.xml from another run or test out
            // of reach.
            return new Manager("LanteTroPDF", "40023", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Setting.xml"));
        }

        [Fact]
        public async Task AsksTheConfiguredServer_BrokenConnectionMeansNoLicence()
        {
            var listener = new TcpListener(IPAddress.Loopback, ServerPort);
            listener.Start();
            try
            {
                // Accepts one connection, closes it at once without answering, and completes with
                // true.
                Task<bool> asked = listener.AcceptTcpClientAsync().ContinueWith(t => { t.Result.Close(); return true; });
                Manager manager = NewManager();
                // WhenAny returns the accept task only if the manager connected within ten
                // seconds; otherwise the delay task comes back and the assertion fails.
                Assert.Same(asked, await Task.WhenAny(asked, Task.Delay(10000)));
                Assert.False(manager.IsLicense);
                Assert.Equal(LicenseTypes.None, manager.LicenseType);
            }
            finally
            {
                // Stopping the listener in finally frees the port for the next test even when an
                // assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void RefusedByTheLicenceServer_NoLicence()
        {
            using (LicenseServer.Program.Start(new Uri("net.tcp://127.0.0.1:" + ServerPort + "/ClientServer")))
            {
                // RefusedRequests is static and counts across tests, so the test compares the
                // increase, not an absolute value.
                int refused = RefusingLicenseServer.RefusedRequests;
                Manager manager = NewManager();
                Assert.Equal(refused + 1, RefusingLicenseServer.RefusedRequests);
                Assert.False(manager.IsLicense);
                // No concurrent server is stored, so the start goes on to the activation wizard.
                Assert.True(manager.IsSingleLinces);
                Assert.Null(manager.isTrail);
            }
        }

        [Fact]
        public void KeyEnteredInTheWizardRefused_RefusalShownAndNoLicenceLeft()
        {
            using (LicenseServer.Program.Start(new Uri("net.tcp://127.0.0.1:" + ServerPort + "/ClientServer")))
            {
                Manager manager = NewManager();
                var license = new License(manager);
                // The wizard's view model, run as LicenseView's bindings run it.
                object wizard = Activator.CreateInstance(typeof(License).Assembly.GetType("GarsaNex.LanteTro.PDF.LicenseManager.ActivationWizardViewModel"), license);
                Func<string, object> get = name => wizard.GetType().GetProperty(name).GetValue(wizard);
                var next = (DelegateCommand)get("MoveNextCommand");
                ((ProductKeyViewModel)get("CurrentPage")).ProductKey = "ABCDE12345";
                // Two Next steps move past the key page, after which the current page is the
                // warning page read below.
                next.Execute();
                next.Execute();
                int refused = RefusingLicenseServer.RefusedRequests;

                // Next is disabled on the warning page.
                Assert.False(next.CanExecute());
                Assert.Equal(refused + 1, RefusingLicenseServer.RefusedRequests);
                Assert.Equal(Messages.INVALID_LICENSE, ((LicenseWarningViewModel)get("CurrentPage")).WarrningMessage);
                Assert.False(license.IsLicense);
                Assert.False(manager.IsLicense);
            }
        }

        [Fact]
        public void ServerDown_CheckNewLicenseReportsTheFailedConnection()
        {
            // No server is started here, so the connection CheckNewLicense makes fails.
            Manager manager = NewManager();
            string message;

            Assert.False(manager.CheckNewLicense(new License(manager) { ProductKey = "ABCDE12345" }, out message));
            Assert.Equal(Messages.FAILED_CONNECT_SERVER, message);
        }
    }
}
