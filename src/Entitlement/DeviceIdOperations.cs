/*
 * Builds a six-character short form of a device identifier and reads a stored short form back from
 * a file in the parameter folder. The two can then be compared for equality.
 */
using System.IO;
using System.Security.Policy;

namespace SectionBoxAnimator.Entitlement
{
    class DeviceIdOperations
    {
        /// <summary>
        /// The identifier must have at least 15 characters. The characters at indexes 3, 5, 8, 12,
        /// 13 and 14 are joined in that order.
        /// </summary>
        public static string machineIdShortString(string deviceId)
        {
            string indexStr3 = deviceId[3].ToString();
            string indexStr5 = deviceId[5].ToString();
            string indexStr8 = deviceId[8].ToString();
            string indexStr12 = deviceId[12].ToString();
            string indexStr13 = deviceId[13].ToString();
            string indexStr14 = deviceId[14].ToString();

            string machineIdShortString = indexStr3 + indexStr5 + indexStr8 + indexStr12 + indexStr13 + indexStr14;
            return machineIdShortString;
        }

        public static string readMachineIdShortString(string paramDir)
        {
            // The file needs at least ten lines. The first line needs at least 12 characters and
            // the tenth at least 85, or indexing throws.
            string[] readparabox = File.ReadAllLines(paramDir + "\\001ad9f6-a4a6-4286-9da4-10bfb248acd2.txt");
            string lineStr = readparabox[0];
            string jsonStr = readparabox[9];

            
            string machineIdShortString = lineStr[2].ToString() + lineStr[4].ToString() + lineStr[11].ToString() + jsonStr[84].ToString() + jsonStr[81].ToString() + jsonStr[3].ToString();

            return machineIdShortString;
        }

        public static bool matchDeviceIdShortStrings(string deviceId1, string deviceId2)
        {
            // This is ordinal string equality, so a difference in case gives false.
            if (deviceId1 == deviceId2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
