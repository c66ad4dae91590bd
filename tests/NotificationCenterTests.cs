/*
 * xUnit tests that drive a freshly hosted center through its HTTP client channel. They cover
 * registration, listing, address changes and removal of plain and addressable observers, fault
 * kinds for bad input and for a stopped center, delivery to RecordingObserver hosts, expiry by
 * timeout and the Example program's round trip. Deliveries finish before a post returns, so tests
 * can assert on received notifications right after posting.
 */
namespace ZALLABEX {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.Threading;
    using torbetor.services.notification;
    using Xunit;
    
    /// <summary>
    /// xUnit builds a new instance per test and disposes it afterwards, so each test gets its own
    /// started center on its own port.
    /// </summary>
    public class NotificationCenterTests : IDisposable {
        
        private readonly ServiceHost host;
        private readonly string address;
        private readonly global::INotificationCenter center;
        
        public NotificationCenterTests() {
            address = FreeAddress("NotificationCenter");
            host = Program.Open(address);
            center = new ChannelFactory<global::INotificationCenter>(new BasicHttpBinding(), address).CreateChannel();
        }
        
        public void Dispose() {
            host.Close();
        }
        
        internal static string FreeAddress(string path) {
            // Port 0 makes the system pick a free port; the listener is stopped again so the
            // returned address can be bound by a ServiceHost.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://localhost:" + port + "/" + path;
        }
        
        [Fact]
        public void AnswersAliveAndVersion() {
            Assert.True(center.IsAlive());
            Assert.True(center.IsAliveV2());
            var version = new ChannelFactory<INotificationCenter>(new BasicHttpBinding(), address).CreateChannel().GetVersion();
            Assert.Equal(typeof(NotificationCenter).Assembly.GetName().Version.ToString(), version);
        }
        
        [Fact]
        public void AddsListsChangesAndRemovesPlainObservers() {
            center.AddObserver("news", "^a", "http://localhost:1/a", 10, 20);
            // Same identity as the line above, so it replaces that registration; the listing then
            // shows 30 and 40.
            center.AddObserverV2("news", "^a", "http://localhost:1/a", 30, 40);
            center.AddObserverV2("news", "^b", "http://localhost:1/b", 0, 0);
            center.AddObserverV2("other", "^a", "http://localhost:1/a", 0, 0);
            
            var v1 = center.ListObservers("news", "^a").Single();
            Assert.Equal(new object[] { "news", "^a", "http://localhost:1/a", 30L, 40L },
                new object[] { v1.Name, v1.KeyPattern, v1.Observer, v1.TimeoutOnUnuseInSec, v1.TimeoutOnErrorInSec });
            // Two "news" entries, two with pattern "^a", and empty filters match all three.
            Assert.Equal(2, center.ListObserversV2("news", null).Length);
            Assert.Equal(2, center.ListObserversV2(null, "^a").Length);
            Assert.Equal(3, center.ListObserversV2("", "").Length);
            
            var info = center.GetObserverInfoV2("news", "^b").Single();
            Assert.Equal(Guid.Empty, info.Observer.Id);
            Assert.Null(info.ErrorSince);
            Assert.True(DateTime.UtcNow - info.LastUse.ToUniversalTime() < TimeSpan.FromMinutes(1));
            
            center.ChangeObserverAddressV2("news", "^b", "http://localhost:1/b", "http://localhost:2/b");
            Assert.Equal("http://localhost:2/b", center.ListObserversV2("news", "^b").Single().ObserverAddress);
            
            center.RemoveObserverV2("news", "^b", "http://localhost:2/b");
            center.RemoveObserver("news", "^a", "http://localhost:1/a");
            // Only the "other" registration is left.
            Assert.Equal("other", center.ListObserversV2(null, null).Single().NotificationName);
        }
        
        [Fact]
        public void AddressableObserversAreKnownById() {
            Guid one = Guid.NewGuid(), two = Guid.NewGuid();
            center.AddAddressableObserverV2(one, "news", "^a", "http://localhost:1/one", 0, 0);
            center.AddAddressableObserverV2(one, "news", "^b", "http://localhost:1/one", 0, 0);
            // Same Id, name and pattern as the previous add, so it replaces it despite the new
            // address; "one" ends with two entries.
            center.AddAddressableObserverV2(one, "news", "^b", "http://localhost:1/again", 0, 0);
            center.AddAddressableObserverV2(two, "news", "^a", "http://localhost:1/two", 0, 0);
            
            Assert.Equal(2, center.ListAddressableObserversV2(new[] { one }).Length);
            Assert.Equal(3, center.GetAddressableObserverInfoV2(new[] { one, two }).Length);
            
            center.ChangeAddessableObserverAddressV2(one, "http://localhost:2/one");
            Assert.All(center.ListAddressableObserversV2(new[] { one }), o => Assert.Equal("http://localhost:2/one", o.ObserverAddress));
            Assert.Equal("http://localhost:1/two", center.ListAddressableObserversV2(new[] { two }).Single().ObserverAddress);
            
            // The address is not needed to remove an addressable entry.
            center.RemoveAdressableObserverV2(new[] { new AddressableObserver { Id = one, NotificationName = "news", KeyPattern = "^a" } });
            Assert.Equal("^b", center.ListAddressableObserversV2(new[] { one }).Single().KeyPattern);
        }
        
        [Fact]
        public void BadParametersAreFaults() {
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("", "^a", "http://localhost:1/a", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("news", "(", "http://localhost:1/a", 0, 0));
            // A null pattern counts as a bad regular expression.
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("news", null, "http://localhost:1/a", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.AddAddressableObserverV2(Guid.NewGuid(), "news", "^a", "not an address", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.RemoveObserverV2("news", "^a", "http://localhost:1/a"));
            AssertFault(FaultKind.BadParametersException, () => center.ChangeAddessableObserverAddressV2(Guid.NewGuid(), "http://localhost:1/a"));
            // None of the faulting calls left a registration behind.
            Assert.Empty(center.ListObserversV2(null, null));
        }
        
        [Fact]
        public void PostingReachesOnlyMatchingObservers() {
            using (RecordingObserver a = new RecordingObserver(), b = new RecordingObserver()) {
                center.AddObserverV2("news", "^a", a.Address, 0, 0);
                center.AddObserverV2("news", "^b", b.Address, 0, 0);
                center.PostNotificationV2("news", "apple", "tester", new[] { new Entry { Key = "k", Value = "v" }, new Entry { Key = "x", Value = "y" } });
                // With no entries, the recorded line ends in a space.
                center.PostNotification("news", "banana", "v1", new Entry[0]);
                // No observer is registered for "other", so nothing is recorded.
                center.PostNotificationV2("other", "apple", "tester", new Entry[0]);
                Assert.Equal(new[] { "news apple tester k=v,x=y" }, a.Received);
                Assert.Equal(new[] { "news banana v1 " }, b.Received);
            }
        }
        
        [Fact]
        public void AddressingReachesOnlyTheGivenIds() {
            using (RecordingObserver a = new RecordingObserver(), b = new RecordingObserver()) {
                Guid one = Guid.NewGuid(), two = Guid.NewGuid();
                center.AddAddressableObserverV2(one, "news", "^a", a.Address, 0, 0);
                center.AddAddressableObserverV2(two, "news", "^a", b.Address, 0, 0);
                // "zebra" matches neither pattern, but addressing ignores the key.
                center.AddressNotificationV2(new[] { one }, "news", "zebra", "tester", new[] { new Entry { Key = "k", Value = "v" } });
                Assert.Equal(new[] { "news zebra tester k=v" }, a.Received);
                Assert.Empty(b.Received);
            }
        }
        
        [Fact]
        public void StopStartAndReset() {
            using (var a = new RecordingObserver()) {
                center.AddAddressableObserverV2(Guid.NewGuid(), "news", "^a", a.Address, 0, 0);
                Assert.True(center.IsStartedV2());
                center.StopV2();
                Assert.False(center.IsStartedV2());
                AssertFault(FaultKind.StateException, () => center.PostNotificationV2("news", "apple", "tester", new Entry[0]));
                // Even with an empty Id list, a stopped center faults.
                AssertFault(FaultKind.StateException, () => center.AddressNotificationV2(new Guid[0], "news", "apple", "tester", new Entry[0]));
                center.StartV2();
                center.PostNotificationV2("news", "apple", "tester", new Entry[0]);
                Assert.Single(a.Received);
                center.ResetV2();
                Assert.Empty(center.ListObserversV2(null, null));
            }
        }
        
        [Fact]
        public void UnusedAndFailingObserversExpire() {
            var closed = FreeAddress("Closed");
            // The key "banana" never matches "^a", so this entry is never used and expires after
            // one second.
            center.AddObserverV2("news", "^a", "http://localhost:1/unused", 1, 0);
            // Nothing listens at this address, so delivery fails and the one-second error timeout
            // starts.
            center.AddObserverV2("news", "^b", closed, 0, 1);
            center.AddObserverV2("news", "^c", "http://localhost:1/forever", 0, 0);
            center.PostNotificationV2("news", "banana", "tester", new Entry[0]);
            var failing = center.GetObserverInfoV2("news", "^b").Single();
            Assert.NotNull(failing.ErrorSince);
            Assert.NotNull(failing.LastError);
            // Polls up to 50 times at 100 ms, about five seconds, for the timer to expire both
            // entries.
            for (var i = 0; i < 50 && center.ListObserversV2(null, null).Length > 1; i++) {
                Thread.Sleep(100);
            }
            Assert.Equal("^c", center.ListObserversV2(null, null).Single().KeyPattern);
        }
        
        [Fact]
        public void ExampleIsNotifiedAndLeaves() {
            // Exit code 0 means the notification arrived, and the empty list shows that Example
            // removed its registration.
            Assert.Equal(0, Example.Program.Main(new[] { address, FreeAddress("Example"), "news", "today", "Hello" }));
            Assert.Empty(center.ListObserversV2(null, null));
        }
        
        internal static void AssertFault(FaultKind kind, Action call) {
            var fault = Assert.Throws<FaultException<NCFault>>(call);
            Assert.Equal(kind, fault.Detail.Kind);
        }
        
        /// <summary>
        /// Hosts itself, so it needs the Single instance mode that ServiceHost requires when given
        /// an object.
        /// </summary>
        [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single)]
        public class RecordingObserver : global::INotificationObserver, IDisposable {
            
            public readonly List<string> Received = new List<string>();
            /// <summary>
            /// Field initializers run before the constructor body, so the address is set before the
            /// host opens.
            /// </summary>
            public readonly string Address = FreeAddress("Observer");
            private readonly ServiceHost host;
            
            public RecordingObserver() {
                host = new ServiceHost(this);
                host.AddServiceEndpoint(typeof(global::INotificationObserver), new BasicHttpBinding(), Address);
                host.Open();
            }
            
            public bool IsAlive() {
                return true;
            }
            
            public void Notify(string _Name, string _Key, string _Sender, Entry[] _Info) {
                lock (Received) {
                    // Records name, key, sender and comma-joined Key=Value pairs, the shape the
                    // tests compare against.
                    Received.Add(_Name + " " + _Key + " " + _Sender + " " + string.Join(",", _Info.Select(e => e.Key + "=" + e.Value)));
                }
            }
            
            public void Dispose() {
                host.Close();
            }
        }
    }
}
