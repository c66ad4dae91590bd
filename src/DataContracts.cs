/*
 * Data contracts exchanged between the notification center and its clients, all in one XML
 * namespace so that serialized names agree on both sides. ObserverDescription is the older shape
 * of a registration, and ObserverDescriptionV2 is the newer shape that adds an Id. ObserverInfo
 * wraps a V2 description with its delivery state, and AddressableObserver names an Id-based
 * registration for removal. Entry carries a notification's key/value payload, and NCFault is the
 * detail of the faults the center throws.
 */
namespace torbetor.services.notification {
    using System;
    using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class Entry {
        [DataMember] public string Key { get; set; }
        [DataMember] public string Value { get; set; }
    }
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class ObserverDescription {
        [DataMember] public string Name { get; set; }
        [DataMember] public string KeyPattern { get; set; }
        [DataMember] public string Observer { get; set; }
        /// <summary>
        /// The center never expires a registration whose value is 0 or less; otherwise this is the
        /// number of seconds since LastUse before removal.
        /// </summary>
        [DataMember] public long TimeoutOnUnuseInSec { get; set; }
        /// <summary>
        /// Seconds of continuous failure, counted from ErrorSince, before removal; 0 or less never
        /// expires.
        /// </summary>
        [DataMember] public long TimeoutOnErrorInSec { get; set; }
    }
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class ObserverDescriptionV2 {
        /// <summary>
        /// Guid.Empty marks a plain observer, identified by name, pattern and address; any other Id
        /// makes the registration addressable.
        /// </summary>
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string NotificationName { get; set; }
        [DataMember] public string KeyPattern { get; set; }
        [DataMember] public string ObserverAddress { get; set; }
        [DataMember] public long TimeoutOnUnuseInSec { get; set; }
        [DataMember] public long TimeoutOnErrorInSec { get; set; }
    }
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class AddressableObserver {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string NotificationName { get; set; }
        [DataMember] public string KeyPattern { get; set; }
    }
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class ObserverInfo {
        [DataMember] public ObserverDescriptionV2 Observer { get; set; }
        /// <summary>
        /// UTC time of registration, then of each successful delivery.
        /// </summary>
        [DataMember] public DateTime LastUse { get; set; }
        /// <summary>
        /// Null until a delivery fails and reset to null by the next success; across consecutive
        /// failures it keeps the time of the first one.
        /// </summary>
        [DataMember] public DateTime? ErrorSince { get; set; }
        [DataMember] public string LastError { get; set; }
    }
    
    [DataContract(Namespace="http://Torbetor.Services.Notification")]
    public class NCFault {
        /// <summary>
        /// Lets clients tell bad parameters from a stopped center.
        /// </summary>
        [DataMember] public ZALLABEX.FaultKind Kind { get; set; }
        [DataMember] public string Message { get; set; }
    }
}
