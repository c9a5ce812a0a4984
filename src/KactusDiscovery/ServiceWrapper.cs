using System.ServiceModel;

namespace KactusDiscovery
{
    // Opens the WCF channel of contract T to net.tcp://{valueA}/{valueB}:
    // valueA is the application server's host:port, valueB the service's name.
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + valueA + "/" + valueB));
            Channel = factory.CreateChannel();
        }
    }
}
