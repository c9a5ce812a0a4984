using System.ServiceModel;

namespace KactusDiscovery
{
    // Opens the WCF channel of contract T to net.tcp://{serverAddress}/{serviceName},
    // where serverAddress is the application server's host:port.
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string serverAddress, string serviceName)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + serverAddress + "/" + serviceName));
            Channel = factory.CreateChannel();
        }
    }
}
