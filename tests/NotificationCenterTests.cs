namespace ZALLABEX {
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using torbetor.services.notification;
    using Xunit;
    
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
            center.AddObserverV2("news", "^a", "http://localhost:1/a", 30, 40);
            center.AddObserverV2("news", "^b", "http://localhost:1/b", 0, 0);
            center.AddObserverV2("other", "^a", "http://localhost:1/a", 0, 0);
            
            var v1 = center.ListObservers("news", "^a").Single();
            Assert.Equal(new object[] { "news", "^a", "http://localhost:1/a", 30L, 40L },
                new object[] { v1.Name, v1.KeyPattern, v1.Observer, v1.TimeoutOnUnuseInSec, v1.TimeoutOnErrorInSec });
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
            Assert.Equal("other", center.ListObserversV2(null, null).Single().NotificationName);
        }
        
        [Fact]
        public void AddressableObserversAreKnownById() {
            Guid one = Guid.NewGuid(), two = Guid.NewGuid();
            center.AddAddressableObserverV2(one, "news", "^a", "http://localhost:1/one", 0, 0);
            center.AddAddressableObserverV2(one, "news", "^b", "http://localhost:1/one", 0, 0);
            center.AddAddressableObserverV2(one, "news", "^b", "http://localhost:1/again", 0, 0);
            center.AddAddressableObserverV2(two, "news", "^a", "http://localhost:1/two", 0, 0);
            
            Assert.Equal(2, center.ListAddressableObserversV2(new[] { one }).Length);
            Assert.Equal(3, center.GetAddressableObserverInfoV2(new[] { one, two }).Length);
            
            center.ChangeAddessableObserverAddressV2(one, "http://localhost:2/one");
            Assert.All(center.ListAddressableObserversV2(new[] { one }), o => Assert.Equal("http://localhost:2/one", o.ObserverAddress));
            Assert.Equal("http://localhost:1/two", center.ListAddressableObserversV2(new[] { two }).Single().ObserverAddress);
            
            center.RemoveAdressableObserverV2(new[] { new AddressableObserver { Id = one, NotificationName = "news", KeyPattern = "^a" } });
            Assert.Equal("^b", center.ListAddressableObserversV2(new[] { one }).Single().KeyPattern);
        }
        
        [Fact]
        public void BadParametersAreFaults() {
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("", "^a", "http://localhost:1/a", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("news", "(", "http://localhost:1/a", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.AddObserverV2("news", null, "http://localhost:1/a", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.AddAddressableObserverV2(Guid.NewGuid(), "news", "^a", "not an address", 0, 0));
            AssertFault(FaultKind.BadParametersException, () => center.RemoveObserverV2("news", "^a", "http://localhost:1/a"));
            AssertFault(FaultKind.BadParametersException, () => center.ChangeAddessableObserverAddressV2(Guid.NewGuid(), "http://localhost:1/a"));
            Assert.Empty(center.ListObserversV2(null, null));
        }
        
        internal static void AssertFault(FaultKind kind, Action call) {
            var fault = Assert.Throws<FaultException<NCFault>>(call);
            Assert.Equal(kind, fault.Detail.Kind);
        }
    }
}
