namespace GarsaNex.LanteTro.PDF.LicenseManager.ClientService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientStatus", Namespace="http://schemas.datacontract.org/2004/07/GarsaNex.CommonLook.GA.Licen"+
        "seService")]
    [System.FlagsAttribute()]
    public enum ClientStatus : byte {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rejected = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 8,
    }
}

namespace GarsaNex.LanteTro.PDF.LicenseManager.ClientService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientService.IClientServer", CallbackContract=typeof(GarsaNex.LanteTro.PDF.LicenseManager.ClientService.IClientServerCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IClientServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientServer/Connect", ReplyAction="http://tempuri.org/IClientServer/ConnectResponse")]
        bool Connect(out System.Nullable<int> licenseType, out System.Nullable<int> remainDays, GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Client c);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, IsTerminating=true, IsInitiating=false, Action="http://tempuri.org/IClientServer/Disconnect")]
        void Disconnect(string IpAddress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientServer/KeepConnection")]
        void KeepConnection(GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Client c);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientServer/Register", ReplyAction="http://tempuri.org/IClientServer/RegisterResponse")]
        bool Register(string productId, string productKey, string systemInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientServer/RegisterWithUpdateURL", ReplyAction="http://tempuri.org/IClientServer/RegisterWithUpdateURLResponse")]
        bool RegisterWithUpdateURL(out string updateURL, string productId, string productKey, string systemInfo);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IClientServerCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientServer/ServerStopped")]
        void ServerStopped();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientService.IControllerServer", CallbackContract=typeof(GarsaNex.LanteTro.PDF.LicenseManager.ClientService.IControllerServerCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IControllerServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/ListProducts", ReplyAction="http://tempuri.org/IManagerServer/ListProductsResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Product[] ListProducts();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/GetLicense", ReplyAction="http://tempuri.org/IManagerServer/GetLicenseResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.License GetLicense(string productId, string Key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/GetClientsActivities", ReplyAction="http://tempuri.org/IManagerServer/GetClientsActivitiesResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Client[] GetClientsActivities(string productId, string Key, GarsaNex.LanteTro.PDF.LicenseManager.ClientService.ClientStatus status, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IControllerServer/IsActivate", ReplyAction="http://tempuri.org/IControllerServer/IsActivateResponse")]
        bool IsActivate(out string error);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControllerServer/GetLicenses", ReplyAction="http://tempuri.org/IControllerServer/GetLicensesResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.License[] GetLicenses();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IControllerServer/GetSystemInfo", ReplyAction="http://tempuri.org/IControllerServer/GetSystemInfoResponse")]
        string GetSystemInfo();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IControllerServer/CheckNewLicense", ReplyAction="http://tempuri.org/IControllerServer/CheckNewLicenseResponse")]
        bool CheckNewLicense(out string error, GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Activation act);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IControllerServer/DeactivateLicense", ReplyAction="http://tempuri.org/IControllerServer/DeactivateLicenseResponse")]
        bool DeactivateLicense(string productId, string key);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IControllerServer/ChangeTimeOut", ReplyAction="http://tempuri.org/IControllerServer/ChangeTimeOutResponse")]
        bool ChangeTimeOut(string productId, string key, int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IControllerServer/Subscribe", ReplyAction="http://tempuri.org/IControllerServer/SubscribeResponse")]
        bool Subscribe(string IpAddress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, IsTerminating=true, IsInitiating=false, Action="http://tempuri.org/IControllerServer/UnSubscribe")]
        void UnSubscribe(string IpAddress);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IControllerServerCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IControllerServer/ClientsChanges")]
        void ClientsChanges(string message);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IControllerServer/ServerHasStopped")]
        void ServerHasStopped();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientService.IManagerServer")]
    public interface IManagerServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/ListProducts", ReplyAction="http://tempuri.org/IManagerServer/ListProductsResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Product[] ListProducts();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/GetLicense", ReplyAction="http://tempuri.org/IManagerServer/GetLicenseResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.License GetLicense(string productId, string Key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IManagerServer/GetClientsActivities", ReplyAction="http://tempuri.org/IManagerServer/GetClientsActivitiesResponse")]
        GarsaNex.LanteTro.PDF.LicenseManager.ClientService.Client[] GetClientsActivities(string productId, string Key, GarsaNex.LanteTro.PDF.LicenseManager.ClientService.ClientStatus status, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate);
    }
}
