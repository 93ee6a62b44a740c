// Stand-in for the member of DeviceId's platform packages that DeviceId 6.11 no longer holds
// (those packages are not served here): a small working replacement that adds the board's
// serial number as a DeviceId component, from WMI on Windows and from the DMI table elsewhere.
using System;
using System.Management;
using DeviceId.Components;

namespace DeviceId
{
    public static class MotherboardSerialNumberExtensions
    {
        public static DeviceIdBuilder AddMotherboardSerialNumber(this DeviceIdBuilder builder)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return builder.AddComponent("MotherboardSerialNumber", new FileContentsDeviceIdComponent("/sys/class/dmi/id/board_serial", false));
            }
            return builder.AddComponent("MotherboardSerialNumber", new DeviceIdComponent(() =>
            {
                using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard"))
                {
                    foreach (ManagementBaseObject board in searcher.Get())
                    {
                        return board["SerialNumber"]?.ToString().Trim();
                    }
                }
                return null;
            }));
        }
    }
}
