using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WeatherStub;
using Xunit;

namespace CNCalendarWeather.Tests
{
    /// <summary>
    /// Starts the stub server in-process and sends every WebRequest through it, so that no test
    /// reaches any address but 127.0.0.1.
    /// </summary>
    public class StubFixture : IDisposable
    {
        public readonly StubServer Stub;

        public StubFixture()
        {
            int port = FreePort();
            Stub = new StubServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StubData.xml"));
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Stub.Dispose();
        }
    }

    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubFixture>
    {
    }
}
