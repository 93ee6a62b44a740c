// Stand-ins for the two servers that the add-in asks before it runs, on this machine only:
// a daytime-protocol time server (TCP port 13 on loopback) that answers with this machine's
// clock in UTC, and the licence service, an HTTP server that refuses every request and logs it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace HostExample
{
    public sealed class StandInServers : IDisposable
    {
        private TcpListener timeServer;
        private HttpListener licenseService;

        // Each starts where its setting points: SECTIONBOX_TIME_SERVER names the time server's
        // host, SECTIONBOX_LICENSE_SERVICE the licence service's base address.
        public static StandInServers Start(bool startTimeServer = true, bool startLicenseService = true)
        {
            var servers = new StandInServers();
            string timeHost = Environment.GetEnvironmentVariable("SECTIONBOX_TIME_SERVER");
            if (startTimeServer && !string.IsNullOrEmpty(timeHost))
            {
                servers.timeServer = new TcpListener(Dns.GetHostAddresses(timeHost)[0], 13);
                servers.timeServer.Start();
                Task.Run(servers.AnswerTime);
            }
            string serviceAddress = Environment.GetEnvironmentVariable("SECTIONBOX_LICENSE_SERVICE");
            if (startLicenseService && !string.IsNullOrEmpty(serviceAddress))
            {
                servers.licenseService = new HttpListener();
                servers.licenseService.Prefixes.Add(serviceAddress);
                servers.licenseService.Start();
                Task.Run(servers.RefuseLicenseRequests);
            }
            return servers;
        }

        // The NIST daytime line: JJJJJ YR-MO-DA HH:MM:SS TT L H msADV UTC(NIST) *
        public static string DaytimeLine(DateTime utc)
        {
            int modifiedJulianDay = (utc.Date - new DateTime(1858, 11, 17)).Days;
            return "\n" + modifiedJulianDay + " " + utc.ToString("yy-MM-dd HH:mm:ss") + " 00 0 0 0.0 UTC(NIST) * \n";
        }

        private async Task AnswerTime()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await timeServer.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                using (client)
                {
                    byte[] line = Encoding.ASCII.GetBytes(DaytimeLine(DateTime.UtcNow));
                    client.GetStream().Write(line, 0, line.Length);
                }
            }
        }

        private async Task RefuseLicenseRequests()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await licenseService.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Console.WriteLine("License service stand-in: refused " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                context.Response.StatusCode = 403;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            timeServer?.Stop();
            licenseService?.Close();
        }
    }
}
