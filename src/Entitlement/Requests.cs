/*
 * Reads and writes trial and license records on a remote service over HTTP for the add-in. Each
 * public method builds a URL from ServiceAddress plus path segments, creates its own HttpClient
 * with that URL as the base address, and sends the request to an empty relative path, blocking on
 * the result. The GET methods expect a body of the form {"items": {...}} and pull named fields out
 * of the inner object. The POST methods send a JSON body and report success through the response
 * or null. No state is shared between calls other than ServiceAddress.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace SectionBoxAnimator.Entitlement
{
    internal class Requests
    {
        /// <summary>
        /// Read once when the type is first used, and the environment variable overrides the
        /// default. Paths are appended directly, so the address must end with a slash.
        /// </summary>
        static readonly string ServiceAddress = Environment.GetEnvironmentVariable("SECTIONBOX_LICENSE_SERVICE") ?? "https://www.license-service.example/";

        //GET Json from Database table. property: Trial Start Date for example.
        static public string getTrialData(string property, string computerid)
        {
            string URL = ServiceAddress + "_functions/trialDataSectionBox/TRIAL_KEY_PLACEHOLDER/";

            // The computer id becomes the last path segment, so the record is selected by the URL
            // alone.
            string query = URL + computerid;

            // An empty relative URI makes GetAsync request exactly the BaseAddress.
            string urlParameters = "";

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(query);
            client.DefaultRequestHeaders.Accept.Add(
            new MediaTypeWithQualityHeaderValue("application/json"));
            // Result blocks the calling thread until the response arrives.
            HttpResponseMessage response = client.GetAsync(urlParameters).Result;
            string retrivalString = null;
            if (response.IsSuccessStatusCode)
            {
                string responseCode = response.Content.ReadAsStringAsync().Result;
                JObject jsonResponseCode = JObject.Parse(responseCode);
                // If the "items" key is missing, retrivalString stays null, so the caller gets the
                // same null as on an HTTP failure.
                if (jsonResponseCode.GetValue("items") != null)
                {
                    string getValue = jsonResponseCode.GetValue("items").ToString();
                    // "items" is turned back into text and parsed as an object, so JObject.Parse
                    // throws if it holds an array.
                    JObject jsonGetValue = JObject.Parse(getValue);
                    // If property is absent, GetValue returns null and ToString throws a
                    // NullReferenceException.
                    retrivalString = jsonGetValue.GetValue(property).ToString();
                }
                client.Dispose();
                return retrivalString;
            }
            else
            {
                client.Dispose();
                return null;
            }
        }

        //POST Json to Database table.
        static public void postTrialData(string computerid, string currentUserName, string startDate, string endDate)
        {
            string query = ServiceAddress + "_functions/trialDataSectionBox/";

            string urlParameters = "";

            // Json.NET writes these property names as they stand, so the JSON keys are computerId,
            // userName, entryDate and expiryDate.
            TrialDataPost dataObject = new TrialDataPost() { computerId = computerid, userName = currentUserName, entryDate = startDate, expiryDate = endDate };

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(query);

            TrialPostToDatabase(client, urlParameters, dataObject);
        }

        private static void TrialPostToDatabase(HttpClient client, string urlParameters, TrialDataPost dataObject)
        {
            // The object is serialized to UTF-8 JSON with the application/json content type.
            HttpContent content = new StringContent(JsonConvert.SerializeObject(dataObject), Encoding.UTF8, "application/json");

            var response = client.PostAsync(urlParameters, content);
        }

        #region License Requests 
        //GET Json from Database table.
        static public List<string> getLicenseData(string licenseCode)
        {
            // The same version segment appears in all three license URLs.
            string getVersion = "SB251412";

            // The URL takes the form service/_functions/licenseData1547/key/version/licenseCode.
            string query = ServiceAddress + "_functions/licenseData1547/LICENSE_KEY_PLACEHOLDER/" + getVersion + "/" + licenseCode;

            string urlParameters = "";

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(query);
            client.DefaultRequestHeaders.Accept.Add(
            new MediaTypeWithQualityHeaderValue("application/json"));
            HttpResponseMessage response = client.GetAsync(urlParameters).Result;
            if (response.IsSuccessStatusCode)
            {
                string responseCode = response.Content.ReadAsStringAsync().Result;
                JObject jsonResponseCode = JObject.Parse(responseCode);
                if (jsonResponseCode.GetValue("items") != null)
                {
                    string getValue = jsonResponseCode.GetValue("items").ToString();
                    JObject jsonGetValue = JObject.Parse(getValue);
                    string getEmail = jsonGetValue.GetValue("EMAIL").ToString();
                    string getExpirationDate = jsonGetValue.GetValue("EXPIRATION_DATE").ToString();
                    // isLicenseBeingUsed is optional, but EMAIL, EXPIRATION_DATE and STATUS must
                    // be present or ToString throws.
                    string getusedOrNot = "";
                    if (jsonGetValue.GetValue("isLicenseBeingUsed") != null)
                    {
                        getusedOrNot = getusedOrNot + jsonGetValue.GetValue("isLicenseBeingUsed").ToString();
                    }
                    string getStatus = jsonGetValue.GetValue("STATUS").ToString();
                    // The order is fixed: 0 email, 1 expiration date, 2 used flag, 3 status.
                    // Callers read the values by position.
                    List<string> returnList = new List<string>();
                    returnList.Add(getEmail);
                    returnList.Add(getExpirationDate);
                    returnList.Add(getusedOrNot); //getusedOrNot empty if db key doesn't exist.
                    returnList.Add(getStatus);
                    client.Dispose();
                    return returnList;
                }
                return null;
            }
            else
            {
                client.Dispose();
                return null;
            }
        }
        static public HttpResponseMessage postLicenseData(string licenseCode, string computerId, string usedOrNot)
        {
            string getVersion = "SB251412";

            // Every value travels as a raw path segment and is not escaped. For example, codes "A"
            // and "B" with usedOrNot "true" end in /A/B/true.
            string query = ServiceAddress + "_functions/licenseData1548/" + getVersion + "/" + licenseCode + "/" + computerId + "/" + usedOrNot;

            string urlParameters = "";

            // LicenseDataPost has no properties, so the body is "{}".
            LicenseDataPost dataObject = new LicenseDataPost();

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(query);

            var reponseCode = LicensePostToDatabase(client, urlParameters, dataObject);

            // Only a success status returns the response. Any other status yields null, so callers
            // test for null.
            if (reponseCode.IsSuccessStatusCode)
            {
                client.Dispose();
                return reponseCode;
            }
            else
            {
                client.Dispose();
                return null;
            }
        }

        static public HttpResponseMessage postDeactivateLicenseData()
        {
            string getVersion = "SB251412";

            // The machine is identified only by the result of Helpers.ComputerName(), placed as
            // the last segment.
            string query = ServiceAddress + "_functions/licenseDataDeActivateLicense/" + getVersion + "/" + Helpers.ComputerName();

            string urlParameters = "";

            LicenseDataPost dataObject = new LicenseDataPost();

            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(query);

            var reponseCode = LicensePostToDatabase(client, urlParameters, dataObject);

            if (reponseCode.IsSuccessStatusCode)
            {
                client.Dispose();
                return reponseCode;
            }
            else
            {
                client.Dispose();
                return null;
            }
        }

        private static HttpResponseMessage LicensePostToDatabase(HttpClient client, string urlParameters, LicenseDataPost dataObject)
        {
            HttpContent content = new StringContent(JsonConvert.SerializeObject(dataObject), Encoding.UTF8, "application/json");

            var response = client.PostAsync(urlParameters, content);

            // This blocks until the response arrives and returns it whatever the status, leaving
            // the caller to check it.
            return response.Result;
        }


        #endregion License Requests

    }

    /// <summary>
    /// Holds the payload for postTrialData. Each property becomes a JSON key with the same name.
    /// </summary>
    internal class TrialDataPost
    {
        public string computerId { get; set; }
        public string userName { get; set; }
        public string entryDate { get; set; }
        public string expiryDate { get; set; }
    }

    /// <summary>
    /// Has no members and serializes to an empty JSON object. The license POSTs carry their data in
    /// the URL instead.
    /// </summary>
    internal class LicenseDataPost
    {

    }
}
