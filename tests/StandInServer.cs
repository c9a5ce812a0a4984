using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using KAcUbilaBD;

namespace KAcUbilaBD.Tests
{
    // The stand-in application server from stubs/, started as its own process on a free loopback port.
    public sealed class StandInServer : IDisposable
    {
        public readonly string Address;
        private Process process;

        public StandInServer()
        {
            // Port 0 makes the OS pick a free port. It is released again before the server process
            // binds it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Address = "localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Start();
        }

        private void Start()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KAcUbilaWCF.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" net.tcp://" + Address + "/KAcUbilaWCF")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the first output line, which the server prints after host.Open, so no
            // client connects before the endpoint listens.
            process.StandardOutput.ReadLine();
        }

        public void Restart()
        {
            Dispose();
            Start();
        }

        public void Dispose()
        {
            process.Kill();
            // Waiting for exit lets Restart start the new process only once the old one is gone.
            process.WaitForExit();
        }

        public KAcUbila Connect()
        {
            KAcUbila kactus = new KAcUbila();
            kactus.Set_Appserver(Address, "KAcUbilaWCF");
            return kactus;
        }

        public KAcUbila Login(string user)
        {
            KAcUbila kactus = Connect();
            // The login result is not checked, so a refused login still returns a client with no
            // logged-in user.
            kactus.ProgramLogin(new object[] { user }, out object dataOut, out string error);
            return kactus;
        }
    }
}
