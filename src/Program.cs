/*
 * Starts a notification center as a console program at the address given as the first argument, or
 * at a localhost default, and keeps it up until Enter is pressed. Open also serves the tests,
 * which host their own center the same way.
 */
namespace ZALLABEX {
    using System;
    using System.ServiceModel;
    
    public static class Program {
        
        public const string DefaultAddress = "http://localhost:8733/NotificationCenter";
        
        // Hosts one started NotificationCenter with a BasicHttpBinding endpoint at the address.
        public static ServiceHost Open(string address) {
            var center = new NotificationCenter();
            var host = new ServiceHost(center);
            host.AddServiceEndpoint(typeof(INotificationCenter), new BasicHttpBinding(), address);
            host.Open();
            // Started after the host opens, so posts do not fault with the stopped state.
            center.StartV2();
            return host;
        }
        
        public static void Main(string[] args) {
            var address = args.Length > 0 ? args[0] : DefaultAddress;
            var host = Open(address);
            Console.WriteLine("Notification center at " + address + "; press Enter to stop.");
            Console.ReadLine();
            // Closing the host stops the endpoint.
            host.Close();
        }
    }
}
