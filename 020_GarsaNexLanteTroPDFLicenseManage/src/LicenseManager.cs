using System;
using System.IO;
using System.ServiceModel;
using System.Threading;

using GarsaNex.LanteTro.PDF.LicenseManager.ClientService;
using GarsaNex.LanteTro.PDF.LicenseManager.Properties;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LicenseTypes = GarsaNex.LanteTro.PDF.LicenseManager.Enum.LicenseType;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Licence state of one product. Only the licence server grants a licence: it is asked through
    /// <see cref="IClientServer"/> at Settings.ClientServerURL, or, for a concurrent licence, at the
    /// Server and Port stored in the product's Setting.xml. A server that cannot be reached or that
    /// refuses means no licence.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Number of characters of a product key.
        /// </summary>
        public const int KEY_SIZE = 10;

        private readonly string _productId;
        private ClientServerClient _client;
        private Timer _keepConnection;

        /// <summary>
        /// Reads the product's Setting.xml (settingFileName, or the default path when null) and asks
        /// the licence server for the stored key.
        /// </summary>
        public LicenseManager(string productTitle, string productId, string settingFileName = null)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "LicenseManager", "Begin");
            _productId = productId;
            LicenseType = LicenseTypes.None;
            var settingFile = new XmlSettingDocument(productTitle, settingFileName);
            // Reading a missing file shows a warning box, so the file is used only when it exists.
            if (File.Exists(settingFile.FileName))
                SettingFile = settingFile;
            string value;
            // A licence with no server and port of its own (none stored yet, too) is a single licence.
            IsSingleLinces = !(SettingFile != null && SettingFile.GetServerAddress(out value) && SettingFile.GetPort(out value));
            IsLicense = Connect();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "LicenseManager", "Finish");
        }

        /// <summary>
        /// File that holds the activation date.
        /// </summary>
        public static string ExpiryBinFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"GarsaNex\LanteTro PDF\Expiry.bin"); }
        }

        public XmlSettingDocument SettingFile { get; private set; }

        public bool IsLicense { get; private set; }

        public bool IsSingleLinces { get; private set; }

        /// <summary>
        /// True for an evaluation licence, null while the server has granted none.
        /// </summary>
        public bool? isTrail { get; private set; }

        public int RemainDays { get; private set; }

        public LicenseTypes LicenseType { get; private set; }

        /// <summary>
        /// The name this client shows to the licence server: the stored name, else the machine name.
        /// </summary>
        public static string CetClientName(string clientName)
        {
            return string.IsNullOrWhiteSpace(clientName) ? Environment.MachineName : clientName.Trim();
        }

        /// <summary>
        /// With silent false (as the callers without a licence pass) the activation wizard asks for
        /// a key; with true the stored key is registered again with the licence server, with no
        /// window. True when a licence was granted.
        /// </summary>
        public bool NewLicense(bool silent)
        {
            License license = CreateLicense();
            string message;
            if (silent)
                return !string.IsNullOrEmpty(license.ProductKey) && CheckNewLicense(license, out message);
            return ShowWizard(license) && IsLicense;
        }

        // A method of its own, so that the silent path also runs where WPF is missing.
        private static bool ShowWizard(License license)
        {
            return new LicenseView(license).ShowDialog() == true;
        }

        /// <summary>
        /// Asks for a new key (upgrade); the current key is sent along as the old key.
        /// </summary>
        public void ResetLicense()
        {
            License license = CreateLicense();
            license.OldProductKey = license.ProductKey;
            new LicenseView(license).ShowDialog();
        }

        /// <summary>
        /// Registers the wizard's key with the licence server; once registered, the key is stored
        /// and the server is asked for the licence. message tells why it failed.
        /// </summary>
        public bool CheckNewLicense(License license, out string message)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CheckNewLicense", "Begin");
            message = null;
            bool concurrent = license.LicenseModel == LicenseModel.Concurrent;
            bool registered;
            string updateURL = null;
            ClientServerClient client = null;
            try
            {
                client = CreateClient(concurrent ? license.ServerAddress : null, license.PortNumber);
                registered = client.RegisterWithUpdateURL(out updateURL, _productId, license.ProductKey, license.SystemInformation);
            }
            catch (Exception ex)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CheckNewLicense", ex.Message);
                message = Messages.FAILED_CONNECT_SERVER;
                return false;
            }
            finally
            {
                if (client != null)
                    try { client.Abort(); }
                    catch (Exception) { }
            }
            if (!registered)
            {
                message = Messages.INVALID_LICENSE;
                return false;
            }
            if (SettingFile != null)
            {
                SettingFile.SetOldProductKey(license.OldProductKey);
                SettingFile.SetProductKey(license.ProductKey);
                SettingFile.SetActivationKey(license.ActivationKey);
                SettingFile.SetUpdateURL(updateURL ?? license.UpdateURL);
                SettingFile.SetServerAddress(concurrent ? license.ServerAddress : string.Empty);
                SettingFile.SetPort(concurrent ? license.PortNumber : string.Empty);
                SettingFile.SetClientName(license.ClientName);
            }
            IsSingleLinces = !concurrent;
            CloseClient();
            IsLicense = Connect();
            if (!IsLicense) message = Messages.INVALID_LICENSE;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CheckNewLicense", "Finish");
            return IsLicense;
        }

        /// <summary>
        /// Tells the licence server that this client leaves and closes the connection.
        /// </summary>
        public void Disconnect()
        {
            if (_client != null && _client.State == CommunicationState.Opened)
            {
                try
                {
                    _client.Disconnect(IpAddress());
                    _client.Close();
                }
                catch (Exception) { }
            }
            CloseClient();
        }

        /// <summary>
        /// Called back by the licence server when it stops: the licence ends.
        /// </summary>
        public void SeverStopped()
        {
            IsLicense = false;
            LicenseType = LicenseTypes.None;
            CloseClient();
            ControlMessage.ShowMessageBox();
        }

        private License CreateLicense()
        {
            string productKey = null, oldKey = null, activationKey = null, server = null, port = null, clientName = null, security = null, updateURL = null;
            if (SettingFile != null)
            {
                SettingFile.GetProductKey(out productKey);
                SettingFile.GetOldProductKey(out oldKey);
                SettingFile.GetActivationKey(out activationKey);
                SettingFile.GetServerAddress(out server);
                SettingFile.GetPort(out port);
                SettingFile.GetClientName(out clientName);
                SettingFile.GetSecurity(out security);
                SettingFile.GetUpdateURL(out updateURL);
            }
            try { Utilities.Initialize(null); }
            catch (Exception ex) { LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CreateLicense", ex.Message); }
            return new License(this)
            {
                ProductKey = productKey,
                OldProductKey = oldKey,
                ActivationKey = activationKey,
                ServerAddress = server,
                PortNumber = port,
                ClientName = CetClientName(clientName),
                IsSecurity = security == "0",
                UpdateURL = updateURL,
                LicenseModel = IsSingleLinces || string.IsNullOrEmpty(server) ? LicenseModel.Single : LicenseModel.Concurrent,
                SystemInformation = oldKey + productKey + Utilities.ProcessorId + Utilities.DiskId + Utilities.Mac,
            };
        }

        /// <summary>
        /// Asks the licence server for the stored key (none without a Setting.xml); keeps the
        /// connection while licensed.
        /// </summary>
        private bool Connect()
        {
            string productKey = null, server = null, port = null, clientName = null;
            if (SettingFile != null)
            {
                SettingFile.GetProductKey(out productKey);
                SettingFile.GetServerAddress(out server);
                SettingFile.GetPort(out port);
                SettingFile.GetClientName(out clientName);
            }
            try
            {
                _client = CreateClient(IsSingleLinces ? null : server, port);
                var client = new Client { ProductId = _productId, ProductKey = productKey, Name = CetClientName(clientName), IpAddress = IpAddress() };
                int? licenseType, remainDays;
                if (_client.Connect(out licenseType, out remainDays, client) && licenseType.HasValue)
                {
                    LicenseType = (LicenseTypes)licenseType.Value;
                    isTrail = LicenseType == LicenseTypes.AdvancedEvaluationLicense || LicenseType == LicenseTypes.StandardEvaluationLicense;
                    RemainDays = remainDays ?? 0;
                    _keepConnection = new Timer(_ => KeepConnection(client), null, 60000, 60000);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "Connect", ex.Message);
            }
            CloseClient();
            return false;
        }

        private void KeepConnection(Client client)
        {
            try { _client?.KeepConnection(client); }
            catch (Exception) { SeverStopped(); }
        }

        private ClientServerClient CreateClient(string server, string port)
        {
            var address = new UriBuilder(Settings.Default.ClientServerURL);
            int portNumber;
            if (!string.IsNullOrWhiteSpace(server) && int.TryParse(port, out portNumber))
            {
                address.Host = server;
                address.Port = portNumber;
            }
            return new ClientServerClient(new InstanceContext(new ServerCallBackHandler(this)),
                new NetTcpBinding(SecurityMode.None), new EndpointAddress(address.Uri));
        }

        private void CloseClient()
        {
            if (_keepConnection != null)
            {
                _keepConnection.Dispose();
                _keepConnection = null;
            }
            // The session ends without a closing handshake: Disconnect has already said goodbye,
            // and a refused or broken session has nothing to close.
            if (_client == null) return;
            try { _client.Abort(); }
            catch (Exception) { }
            _client = null;
        }

        private static string IpAddress()
        {
            try { return new HardwareInfo().GetIPAddress(false); }
            catch (Exception) { return null; }
        }
    }
}
