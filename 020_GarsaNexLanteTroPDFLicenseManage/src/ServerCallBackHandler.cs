/*
 * Receives the ServerStopped callback from the client service contract and forwards it to the
 * LicenseManager given at construction.
 */
using GarsaNex.LanteTro.PDF.LicenseManager.ClientService;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public class ServerCallBackHandler : IClientServerCallback
    {
        private LicenseManager licenseManager;

        public ServerCallBackHandler(LicenseManager manager)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ServerCallBackHandler", "ServerCallBackHandler", "Begin");
            licenseManager = manager;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ServerCallBackHandler", "ServerCallBackHandler", "Finish");
        }

        #region "IClientServerCallback Members"

        void IClientServerCallback.ServerStopped()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ServerCallBackHandler", "ClientService.IClientServerCallback.ServerStopped", "Begin");
            // Forwarding is all the handling done here; the reaction to the server stopping is
            // left to LicenseManager.SeverStopped.
            licenseManager.SeverStopped();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ServerCallBackHandler", "ClientService.IClientServerCallback.ServerStopped", "Finish");
        }
         
        #endregion
    }
}
