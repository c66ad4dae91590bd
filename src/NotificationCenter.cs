/*
 * Keeps an in-memory list of observer registrations and delivers notifications to them over
 * BasicHttpBinding. A registration is plain (Guid.Empty Id, identified by name, key pattern and
 * address) or addressable (identified by Id, name and pattern), and adding one with an existing
 * identity replaces it. Posting selects observers by exact name and a regex match on the key,
 * addressing selects them by Id, and both fault while the center is stopped. StartV2 starts a
 * one-second timer whose Expire callback drops observers that have been unused or failing for
 * longer than their timeouts.
 */
namespace ZALLABEX {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Threading;
    using torbetor.services.notification;
    
    /// <summary>
    /// One instance serves every call, and calls may run at the same time, so all shared state goes
    /// through lock(observers).
    /// </summary>
    [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single, ConcurrencyMode=ConcurrencyMode.Multiple)]
    public class NotificationCenter : INotificationCenter {
        
        /// <summary>
        /// Its lock also guards the timer field and the LastUse and error fields of every entry.
        /// </summary>
        private readonly List<ObserverInfo> observers = new List<ObserverInfo>();
        
        // Runs the timeouts while the center is started; null while it is stopped.
        private Timer timer;
        
        public bool IsAlive() {
            return true;
        }
        
        public bool IsAliveV2() {
            return true;
        }
        
        public string GetVersion() {
            return typeof(NotificationCenter).Assembly.GetName().Version.ToString();
        }
        
        public void AddObserver(string _Name, string _KeyPattern, string _Observer, long _TimeoutOnUnuseInSec, long _TimeoutOnErrorInSec) {
            AddObserverV2(_Name, _KeyPattern, _Observer, _TimeoutOnUnuseInSec, _TimeoutOnErrorInSec);
        }
        
        public void AddObserverV2(string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec) {
            AddAddressableObserverV2(Guid.Empty, NotificationName, KeyPattern, ObserverAddress, TimeoutOnUnuseInSec, TimeoutOnErrorInSec);
        }
        
        /// <summary>
        /// Checks run in order (name, pattern, address) before anything changes, so a fault leaves
        /// the list untouched.
        /// </summary>
        public void AddAddressableObserverV2(Guid Id, string NotificationName, string KeyPattern, string ObserverAddress, long TimeoutOnUnuseInSec, long TimeoutOnErrorInSec) {
            if (string.IsNullOrEmpty(NotificationName)) {
                throw Fault(FaultKind.BadParametersException, "NotificationName is empty");
            }
            try {
                // Used only to compile the pattern: a malformed pattern such as "(" throws
                // ArgumentException, and a null pattern throws ArgumentNullException, which
                // derives from it, so both become faults.
                Regex.Match(string.Empty, KeyPattern);
            }
            catch (ArgumentException e) {
                throw Fault(FaultKind.BadParametersException, "KeyPattern is not a regular expression: " + e.Message);
            }
            CheckAddress(ObserverAddress);
            var info = new ObserverInfo {
                Observer = new ObserverDescriptionV2 {
                    Id = Id, NotificationName = NotificationName, KeyPattern = KeyPattern, ObserverAddress = ObserverAddress,
                    TimeoutOnUnuseInSec = TimeoutOnUnuseInSec, TimeoutOnErrorInSec = TimeoutOnErrorInSec
                },
                LastUse = DateTime.UtcNow
            };
            lock (observers) {
                // Replaces rather than duplicates: re-adding the same name, pattern and address
                // with timeouts 30/40 drops the earlier 10/20 entry and resets LastUse and the
                // error state.
                observers.RemoveAll(o => IsSame(o.Observer, Id, NotificationName, KeyPattern, ObserverAddress));
                observers.Add(info);
            }
        }
        
        public void RemoveObserver(string _Name, string _KeyPattern, string _Observer) {
            RemoveObserverV2(_Name, _KeyPattern, _Observer);
        }
        
        public void RemoveObserverV2(string NotificationName, string KeyPattern, string ObserverAddress) {
            lock (observers) {
                // Guid.Empty limits removal to plain observers; removing nothing raises a fault.
                Remove(Guid.Empty, NotificationName, KeyPattern, ObserverAddress);
            }
        }
        
        public void RemoveAdressableObserverV2(AddressableObserver[] Observers) {
            lock (observers) {
                // The lock is held for the whole batch, so if a later item matches nothing, its
                // fault leaves the earlier removals already done.
                foreach (var observer in Observers) {
                    Remove(observer.Id, observer.NotificationName, observer.KeyPattern, null);
                }
            }
        }
        
        public void ChangeObserverAddressV2(string NotificationName, string KeyPattern, string OldObserverAddress, string NewObserverAddress) {
            ChangeAddress(o => IsSame(o, Guid.Empty, NotificationName, KeyPattern, OldObserverAddress), NewObserverAddress);
        }
        
        public void ChangeAddessableObserverAddressV2(Guid Id, string NewObserverAddress) {
            // Matches every entry with this Id, whatever its name or pattern, so one call can move
            // several registrations.
            ChangeAddress(o => o.Id == Id, NewObserverAddress);
        }
        
        public ObserverDescription[] ListObservers(string _Name, string _KeyPattern) {
            // Drops the Id to give the older shape.
            return ListObserversV2(_Name, _KeyPattern).Select(o => new ObserverDescription {
                Name = o.NotificationName, KeyPattern = o.KeyPattern, Observer = o.ObserverAddress,
                TimeoutOnUnuseInSec = o.TimeoutOnUnuseInSec, TimeoutOnErrorInSec = o.TimeoutOnErrorInSec
            }).ToArray();
        }
        
        public ObserverDescriptionV2[] ListObserversV2(string NotificationName, string KeyPattern) {
            return GetObserverInfoV2(NotificationName, KeyPattern).Select(o => o.Observer).ToArray();
        }
        
        public ObserverDescriptionV2[] ListAddressableObserversV2(Guid[] Ids) {
            return GetAddressableObserverInfoV2(Ids).Select(o => o.Observer).ToArray();
        }
        
        public ObserverInfo[] GetObserverInfoV2(string NotificationName, string KeyPattern) {
            // Filters compare text, not regexes: ("news", null) returns every "news" registration,
            // and a pattern filter "^a" matches only a stored pattern that is exactly "^a".
            return Find(o => IsAny(NotificationName, o.NotificationName) && IsAny(KeyPattern, o.KeyPattern));
        }
        
        public ObserverInfo[] GetAddressableObserverInfoV2(Guid[] Ids) {
            return Find(o => Ids.Contains(o.Id));
        }
        
        public void StartV2() {
            lock (observers) {
                if (timer == null) {
                    // First tick after one second, then every second; calling again while started
                    // keeps the existing timer.
                    timer = new Timer(Expire, null, 1000, 1000);
                }
            }
        }
        
        public void StopV2() {
            lock (observers) {
                if (timer != null) {
                    timer.Dispose();
                    timer = null;
                }
            }
        }
        
        public void ResetV2() {
            lock (observers) {
                // Clears registrations only; the timer keeps its started or stopped state.
                observers.Clear();
            }
        }
        
        public bool IsStartedV2() {
            lock (observers) {
                return timer != null;
            }
        }
        
        public void PostNotification(string _Name, string _Key, string _Sender, Entry[] _Info) {
            PostNotificationV2(_Name, _Key, _Sender, _Info);
        }
        
        public void PostNotificationV2(string NotificationName, string NotificationKey, string Sender, Entry[] Info) {
            // The key is tested against each stored pattern without implicit anchoring: "^a"
            // matches "apple" and not "banana", while "a" would match both.
            Deliver(o => o.NotificationName == NotificationName && Regex.IsMatch(NotificationKey, o.KeyPattern), NotificationName, NotificationKey, Sender, Info);
        }
        
        public void AddressNotificationV2(Guid[] Ids, string NotificationName, string NotificationKey, string Sender, Entry[] Info) {
            // Name and key are only forwarded to the observers; the Id alone chooses them.
            Deliver(o => Ids.Contains(o.Id), NotificationName, NotificationKey, Sender, Info);
        }
        
        private static FaultException<NCFault> Fault(FaultKind kind, string message) {
            // The message goes both into the detail and into the fault reason.
            return new FaultException<NCFault>(new NCFault { Kind = kind, Message = message }, message);
        }
        
        private static void CheckAddress(string address) {
            Uri uri;
            // Null, relative or malformed text such as "not an address" all fail here.
            if (!Uri.TryCreate(address, UriKind.Absolute, out uri)) {
                throw Fault(FaultKind.BadParametersException, "Not an absolute URI: " + address);
            }
        }
        
        // A plain observer (Guid.Empty) is known by its name, pattern and address, an addressable one by its Id, name and pattern.
        private static bool IsSame(ObserverDescriptionV2 observer, Guid id, string name, string pattern, string address) {
            // With a non-empty id the address is ignored, so re-adding an Id with the same name
            // and pattern but a new address replaces the old entry.
            return observer.Id == id && observer.NotificationName == name && observer.KeyPattern == pattern
                && (id != Guid.Empty || observer.ObserverAddress == address);
        }
        
        private static bool IsAny(string filter, string value) {
            // A null or empty filter accepts any value.
            return string.IsNullOrEmpty(filter) || filter == value;
        }
        
        private ObserverInfo[] Find(Func<ObserverDescriptionV2, bool> match) {
            lock (observers) {
                // Returns a snapshot array of the live ObserverInfo objects, so changes to them
                // affect the stored entries. Monitor locks are re-entrant, so callers that already
                // hold the lock can use this.
                return observers.Where(o => match(o.Observer)).ToArray();
            }
        }
        
        /// <summary>
        /// Callers must hold the lock.
        /// </summary>
        private void Remove(Guid id, string name, string pattern, string address) {
            if (observers.RemoveAll(o => IsSame(o.Observer, id, name, pattern, address)) == 0) {
                throw Fault(FaultKind.BadParametersException, "No such observer: " + name + " " + pattern);
            }
        }
        
        private void Deliver(Func<ObserverDescriptionV2, bool> match, string name, string key, string sender, Entry[] info) {
            ObserverInfo[] found;
            lock (observers) {
                // The check and the snapshot happen under one lock, so a concurrent StopV2 cannot
                // slip between them.
                if (timer == null) {
                    throw Fault(FaultKind.StateException, "The notification center is stopped");
                }
                found = Find(match);
            }
            // Observers are called one after another, outside the lock, so a slow observer does
            // not block other calls into the center; the post returns only after every selected
            // observer has been tried.
            foreach (var observer in found) {
                var factory = new ChannelFactory<INotificationObserver>(new BasicHttpBinding(), observer.Observer.ObserverAddress);
                try {
                    factory.CreateChannel().Notify(name, key, sender, info);
                    lock (observers) {
                        observer.LastUse = DateTime.UtcNow;
                        observer.ErrorSince = null;
                        observer.LastError = null;
                    }
                }
                catch (Exception e) {
                    lock (observers) {
                        // ?? keeps the first failure time, so the error timeout counts from the
                        // start of a run of failures.
                        observer.ErrorSince = observer.ErrorSince ?? DateTime.UtcNow;
                        observer.LastError = e.Message;
                    }
                }
                finally {
                    // Runs after success or failure, so each delivery's factory is torn down.
                    factory.Abort();
                }
            }
        }
        
        /// <summary>
        /// Runs on a timer thread once a second while started. Only successful deliveries refresh
        /// LastUse, so an observer that is never notified expires once its unuse timeout passes.
        /// For example, with TimeoutOnUnuseInSec = 1 it is removed at the first tick more than one
        /// second after registration.
        /// </summary>
        private void Expire(object state) {
            var now = DateTime.UtcNow;
            lock (observers) {
                observers.RemoveAll(o => IsOver(o.Observer.TimeoutOnUnuseInSec, now - o.LastUse)
                    || (o.ErrorSince.HasValue && IsOver(o.Observer.TimeoutOnErrorInSec, now - o.ErrorSince.Value)));
            }
        }
        
        // A timeout of 0 or less never expires.
        private static bool IsOver(long timeoutInSec, TimeSpan age) {
            // Strictly greater: a 1-second timeout needs an age above 1.0 s.
            return timeoutInSec > 0 && age.TotalSeconds > timeoutInSec;
        }
        
        private void ChangeAddress(Func<ObserverDescriptionV2, bool> match, string address) {
            // Validated before locking, so a bad address faults without searching.
            CheckAddress(address);
            lock (observers) {
                var found = Find(match);
                if (found.Length == 0) {
                    throw Fault(FaultKind.BadParametersException, "No such observer");
                }
                foreach (var info in found) {
                    // Changes the stored entries in place through the references Find returned.
                    info.Observer.ObserverAddress = address;
                }
            }
        }
    }
}
