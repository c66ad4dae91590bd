[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://Torbetor.Services.Notification", ConfigurationName="INotificationCenter")]
public interface INotificationCenter {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/IsAlive", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/IsAliveResponse")]
    bool IsAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/PostNotification", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/PostNotificationResponse")]
    void PostNotification(string _Name, string _Key, string _Sender, torbetor.services.notification.Entry[] _Info);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/AddObserver", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/AddObserverResponse")]
    void AddObserver(string _Name, string _KeyPattern, string _Observer, long _TimeoutOnUnuseInSec, long _TimeoutOnErrorInSec);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/RemoveObserver", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/RemoveObserverResponse")]
    void RemoveObserver(string _Name, string _KeyPattern, string _Observer);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ListObservers", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ListObserversResponse")]
    torbetor.services.notification.ObserverDescription[] ListObservers(string _Name, string _KeyPattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/AddObserverV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/AddObserverV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/AddObserverV2NCFaultFault", Name="NCFault")]
    void AddObserverV2(string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/AddAddressableObserverV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/AddAddressableObserverV2Respons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/AddAddressableObserverV2NCFaultFau" +
        "lt", Name="NCFault")]
    void AddAddressableObserverV2(System.Guid Id, string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/RemoveObserverV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/RemoveObserverV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/RemoveObserverV2NCFaultFault", Name="NCFault")]
    void RemoveObserverV2(string NotificationName, string KeyPattern, string ObserverAddress);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/RemoveAdressableObserverV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/RemoveAdressableObserverV2Respons" +
        "e")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/RemoveAdressableObserverV2NCFaultF" +
        "ault", Name="NCFault")]
    void RemoveAdressableObserverV2(torbetor.services.notification.AddressableObserver[] Observers);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ChangeObserverAddressV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ChangeObserverAddressV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/ChangeObserverAddressV2NCFaultFault", Name="NCFault")]
    void ChangeObserverAddressV2(string NotificationName, string KeyPattern, string OldObserverAddress, string NewObserverAddress);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ChangeAddessableObserverAddressV" +
        "2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ChangeAddessableObserverAddr" +
        "essV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/ChangeAddessableObserverAddre" +
        "ssV2NCFaultFault", Name="NCFault")]
    void ChangeAddessableObserverAddressV2(System.Guid Id, string NewObserverAddress);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ListObserversV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ListObserversV2Response")]
    torbetor.services.notification.ObserverDescriptionV2[] ListObserversV2(string NotificationName, string KeyPattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ListAddressableObserversV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ListAddressableObserversV2Re" +
        "sponse")]
    torbetor.services.notification.ObserverDescriptionV2[] ListAddressableObserversV2(System.Guid[] Ids);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/GetObserverInfoV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/GetObserverInfoV2Response")]
    torbetor.services.notification.ObserverInfo[] GetObserverInfoV2(string NotificationName, string KeyPattern);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/GetAddressableObserverInfoV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/GetAddressableObserverInfoV2" +
        "Response")]
    torbetor.services.notification.ObserverInfo[] GetAddressableObserverInfoV2(System.Guid[] Ids);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/IsAliveV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/IsAliveV2Response")]
    bool IsAliveV2();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/StartV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/StartV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/StartV2NCFaultFault", Name="NCFault")]
    void StartV2();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/StopV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/StopV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/StopV2NCFaultFault", Name="NCFault")]
    void StopV2();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/ResetV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/ResetV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/ResetV2NCFaultFault", Name="NCFault")]
    void ResetV2();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/IsStartedV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/IsStartedV2Response")]
    bool IsStartedV2();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/PostNotificationV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/PostNotificationV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/PostNotificationV2NCFaultFault", Name="NCFault")]
    void PostNotificationV2(string NotificationName, string NotificationKey, string Sender, torbetor.services.notification.Entry[] Info);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationCenter/AddressNotificationV2", ReplyAction="http://Torbetor.Services.Notification/INotificationCenter/AddressNotificationV2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(torbetor.services.notification.NCFault), Action="http://Torbetor.Services.Notification/INotificationCenter/AddressNotificationV2NCFaultFau" +
        "lt", Name="NCFault")]
    void AddressNotificationV2(System.Guid[] Ids, string NotificationName, string NotificationKey, string Sender, torbetor.services.notification.Entry[] Info);
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://Torbetor.Services.Notification", ConfigurationName="INotificationObserver")]
public interface INotificationObserver {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationObserver/IsAlive", ReplyAction="http://Torbetor.Services.Notification/INotificationObserver/IsAliveResponse")]
    bool IsAlive();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://Torbetor.Services.Notification/INotificationObserver/Notify", ReplyAction="http://Torbetor.Services.Notification/INotificationObserver/NotifyResponse")]
    void Notify(string _Name, string _Key, string _Sender, torbetor.services.notification.Entry[] _Info);
}

namespace ZALLABEX {
    using torbetor.services.notification;
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://Torbetor.Services.Notification")]
    public enum FaultKind {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="UnkownException")]
        UnkownException,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="BadParametersException")]
        BadParametersException,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ProcessingException")]
        ProcessingException,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="SystemException")]
        SystemException,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="StateException")]
        StateException,
    }
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Torbetor.Services.Notification")]
    public interface INotificationCenter {
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsAlive();
        
        [System.ServiceModel.OperationContractAttribute()]
        void PostNotification(string _Name, string _Key, string _Sender, Entry[] _Info);
        
        [System.ServiceModel.OperationContractAttribute()]
        void AddObserver(string _Name, string _KeyPattern, string _Observer, long _TimeoutOnUnuseInSec, long _TimeoutOnErrorInSec);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveObserver(string _Name, string _KeyPattern, string _Observer);
        
        [System.ServiceModel.OperationContractAttribute()]
        ObserverDescription[] ListObservers(string _Name, string _KeyPattern);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void AddObserverV2(string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void AddAddressableObserverV2(System.Guid Id, string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void RemoveObserverV2(string NotificationName, string KeyPattern, string ObserverAddress);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void RemoveAdressableObserverV2(AddressableObserver[] Observers);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void ChangeObserverAddressV2(string NotificationName, string KeyPattern, string OldObserverAddress, string NewObserverAddress);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void ChangeAddessableObserverAddressV2(System.Guid Id, string NewObserverAddress);
        
        [System.ServiceModel.OperationContractAttribute()]
        ObserverDescriptionV2[] ListObserversV2(string NotificationName, string KeyPattern);
        
        [System.ServiceModel.OperationContractAttribute()]
        ObserverDescriptionV2[] ListAddressableObserversV2(System.Guid[] Ids);
        
        [System.ServiceModel.OperationContractAttribute()]
        ObserverInfo[] GetObserverInfoV2(string NotificationName, string KeyPattern);
        
        [System.ServiceModel.OperationContractAttribute()]
        ObserverInfo[] GetAddressableObserverInfoV2(System.Guid[] Ids);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsAliveV2();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void StartV2();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void StopV2();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void ResetV2();
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsStartedV2();
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void PostNotificationV2(string NotificationName, string NotificationKey, string Sender, Entry[] Info);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        void AddressNotificationV2(System.Guid[] Ids, string NotificationName, string NotificationKey, string Sender, Entry[] Info);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(NCFault))]
        string GetVersion();
    }
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Torbetor.Services.Notification")]
    public interface INotificationObserver {
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsAlive();
        
        [System.ServiceModel.OperationContractAttribute()]
        void Notify(string _Name, string _Key, string _Sender, Entry[] _Info);
    }
}

namespace torbetor.services.notification {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultKind", Namespace="http://Torbetor.Services.Notification")]
    public enum FaultKind {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnkownException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BadParametersException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProcessingException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SystemException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StateException,
    }
}
