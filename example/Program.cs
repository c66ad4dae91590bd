/*
 * Runs one round trip against a notification center. It hosts a PrintingObserver over HTTP,
 * registers it at the center for every key of one notification name, and posts a single
 * notification carrying the text. It then waits up to ten seconds for that notification, removes
 * the registration and closes the host. It exits with 2 for wrong arguments, 0 if the notification
 * arrived and 1 if it did not.
 */
namespace Example {
    using System;
    using System.ServiceModel;
    using System.Threading;
    using torbetor.services.notification;
    
    // An observer of the generated client side: prints what it is notified of.
    [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single)]
    public class PrintingObserver : INotificationObserver {
        
        /// <summary>
        /// Set by the first Notify and never reset, so Main's wait returns at once if delivery
        /// already happened.
        /// </summary>
        public readonly ManualResetEvent Arrived = new ManualResetEvent(false);
        
        public bool IsAlive() {
            return true;
        }
        
        public void Notify(string _Name, string _Key, string _Sender, Entry[] _Info) {
            Console.WriteLine("Notified of " + _Name + " / " + _Key + " from " + _Sender);
            foreach (var entry in _Info) {
                Console.WriteLine("  " + entry.Key + " = " + entry.Value);
            }
            Arrived.Set();
        }
    }
    
    public static class Program {
        
        // Example.exe CENTER_ADDRESS OBSERVER_ADDRESS NAME KEY TEXT
        public static int Main(string[] args) {
            if (args.Length != 5) {
                Console.Error.WriteLine("usage: Example.exe CENTER_ADDRESS OBSERVER_ADDRESS NAME KEY TEXT");
                return 2;
            }
            var observer = new PrintingObserver();
            // Giving ServiceHost an existing instance needs the InstanceContextMode.Single
            // behavior declared on PrintingObserver.
            var host = new ServiceHost(observer);
            host.AddServiceEndpoint(typeof(INotificationObserver), new BasicHttpBinding(), args[1]);
            host.Open();
            var center = new ChannelFactory<INotificationCenter>(new BasicHttpBinding(), args[0]).CreateChannel();
            // The pattern ".*" matches every key, and timeouts of 0 mean the center never expires
            // this registration.
            center.AddObserverV2(args[2], ".*", args[1], 0, 0);
            Console.WriteLine("Registered at " + args[1] + " for " + args[2]);
            center.PostNotificationV2(args[2], args[3], "Example", new[] { new Entry { Key = "Text", Value = args[4] } });
            // The center shown here calls Notify before PostNotificationV2 returns, so the event
            // is normally already set by now.
            var arrived = observer.Arrived.WaitOne(TimeSpan.FromSeconds(10));
            Console.WriteLine(arrived ? "The notification has arrived." : "No notification arrived.");
            center.RemoveObserverV2(args[2], ".*", args[1]);
            Console.WriteLine("Removed the registration.");
            host.Close();
            return arrived ? 0 : 1;
        }
    }
}
