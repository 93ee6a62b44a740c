using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DeviceId;

namespace SectionBoxAnimator.Entitlement
{
    internal class Helpers
    {
        /// <summary>
        /// Reads the HTTP Date header of a web response as the current UTC time. Any failure yields
        /// DateTime.MinValue, so callers have to treat MinValue as "time unknown". Failures include
        /// no network, a missing header, or a header that does not match the exact format.
        /// </summary>
        public static DateTime webGetTodaysDate()
        {
            try
            {
                // Make a reference to a web page, and get its response.
                WebResponse webresponse = WebRequest.Create("http://www.google.com").GetResponse();

                /// The date string in the above form can be retrieved from the server 
                /// response header "Date"
                string datestring = webresponse.Headers["date"];

                /// Parse the date string to a DateTime object assuming the date is the 
                /// universal time (GMT) (Parse assumes the local time by default, with is not what we want). 
                DateTime todaysDate = DateTime.ParseExact(datestring, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);

                /// The todaysDate is now the date and time retrieved from the internet, and expressed in GMT.
                /// If there is a chance the pc is in another time zone, 
                /// the default time zone needs to be excluded by converting back to UTC
                return todaysDate.ToUniversalTime();
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Asks up to nine daytime-protocol servers (TCP port 13) in random order. Returns the
        /// first usable answer, or DateTime.MinValue if none gives one.
        /// </summary>
        public static DateTime GetServerTime()
        {
            DateTime serverTimes = DateTime.MinValue;


            string[] ntpServers =
            {
                "time-a-g.nist.gov",
                "time-b-g.nist.gov",
                "time-c-g.nist.gov",
                "time-d-g.nist.gov",

                "time.nist.gov",
                "time-a-wwv.nist.gov",
                "time-b-wwv.nist.gov",

                "time-c-wwv.nist.gov",
                "time-d-wwv.nist.gov",

                "time-e-wwv.nist.gov",

                "utcnist.colorado.edu",
                "utcnist2.colorado.edu"
            };
            string timeServer = Environment.GetEnvironmentVariable("SECTIONBOX_TIME_SERVER");
            // Setting SECTIONBOX_TIME_SERVER replaces the whole list with that single host.
            if (!string.IsNullOrEmpty(timeServer)) ntpServers = new[] { timeServer };

            Random rnd = new Random();
            // Shuffling spreads requests across the servers. Take(9) caps the attempts at nine of
            // the twelve, and each connect waits at most one second.
            foreach (var item in ntpServers.OrderBy(x => rnd.NextDouble()).Take(9))
            {
                try
                {
                    string response = string.Empty;
                    TcpClient client = new TcpClient();
                    if (client.ConnectAsync(item, 13).Wait(1000))
                    {
                        using (StreamReader reader = new StreamReader(client.GetStream()))
                        {
                            response = reader.ReadToEnd();
                        }

                    }

                    if (string.IsNullOrEmpty(response))
                        continue;

                    // Fields are separated by spaces. Field 1 is the date as yy-mm-dd and field 2
                    // the time as hh:mm:ss. Field 5 must be "0", or this server is skipped.
                    var temp = response.Split(' ');

                    if (temp.Length < 6)
                        continue;

                    string UTC = temp[5];
                    if (UTC != "0")
                        continue;

                    var datecs = temp[1].Split('-');
                    var timecs = temp[2].Split(':');

                    // The year arrives as two digits yy and becomes 2000 + yy. The result has
                    // DateTimeKind.Unspecified even though the server reports UTC.
                    var serverTime = new DateTime(Convert.ToInt32(datecs[0]) + 2000, Convert.ToInt32(datecs[1]), Convert.ToInt32(datecs[2]), Convert.ToInt32(timecs[0]), Convert.ToInt32(timecs[1]), Convert.ToInt32(timecs[2]));

                    serverTimes = serverTime;
                    return serverTimes;
                }
                catch
                {
                }

            }

            return serverTimes;
        }


        /// <summary>
        /// Returns an identifier prefixed by its source: "MB-" for the motherboard serial or "PR-"
        /// for the DeviceId machine name. Falls back to the bare Environment.MachineName when both
        /// are empty or DeviceId throws. The prefixes keep the three sources from colliding.
        /// </summary>
        public static string ComputerName()
        {
            try
            {
                string strMotherboard = new DeviceId.DeviceIdBuilder().AddMotherboardSerialNumber().ToString();
                string strProcessor = new DeviceId.DeviceIdBuilder().AddMachineName().ToString();
                
                if ((strMotherboard != null) & (strMotherboard != ""))
                {
                    return "MB-" + strMotherboard;
                }
                else
                    if ((strProcessor != null) & (strProcessor != ""))
                {
                    return "PR-" + strProcessor;
                }
                else
                    return Environment.MachineName;
            }
            catch
            {
                return Environment.MachineName;
            }
        }
        public static string UserName()
        {
            try
            {
                // Returns "" if DeviceId throws.
                string strUser = new DeviceId.DeviceIdBuilder().AddUserName().ToString();
                return strUser;
            }
            catch
            {
                return "";
            }
        }
    }
}
