using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using StatusOperacji;
using UsApiManager.Entities;

namespace UsApiManager
{
    /// <summary>
    /// The client of the tax offices' e-service API: asks for the data of one office (its key from
    /// the offices' dictionary), whose answer names the office's e-service page (EspLink).
    /// </summary>
    public class UsApiManager
    {
        private readonly string officeKey;

        public UsApiManager(string restServicesAddress, string officeKey)
        {
            FullAddress = restServicesAddress;
            this.officeKey = officeKey;
        }

        /// <summary>
        /// The service's address, which the caller's connection check opens; the office's data is
        /// asked at this address followed by the office key.
        /// </summary>
        public string FullAddress { get; }

        /// <summary>
        /// A successful status once the service answered; the response carries its code as the
        /// StatusCode name ("_200", "_204" when the office has no data, "_404" with the service's
        /// message for an office it does not know) and, on 200, the office's data. A failed status
        /// when the service could not be reached.
        /// </summary>
        public Status GetDataFromUS(out Response response)
        {
            response = null;
            var request = (HttpWebRequest)WebRequest.Create(FullAddress.TrimEnd('/') + "/" + Uri.EscapeDataString(officeKey));
            request.Method = "GET";
            request.Accept = "application/json";
            HttpWebResponse httpResponse;
            try
            {
                httpResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                httpResponse = (HttpWebResponse)ex.Response;
            }
            catch (Exception ex)
            {
                return new Status(false, ex.Message);
            }

            using (httpResponse)
            using (var reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                string body = reader.ReadToEnd();
                int code = (int)httpResponse.StatusCode;
                response = code == 200 && body.Length > 0
                    ? (Response)new DataContractJsonSerializer(typeof(Response)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(body)))
                    : new Response { Message = code == 200 ? null : body };
                response.Status = code == 200;
                response.Code = "_" + code;
            }
            return new Status(true);
        }
    }

    /// <summary>
    /// The address of the tax offices' e-service API (setting UsApiAddress,
    /// applicationSettings/UsApiManager.Properties.Settings in the program's config).
    /// </summary>
    public static class AddressUS
    {
        public static Uri GetRestServicesAddress()
        {
            return new Uri(Properties.Settings.Default.UsApiAddress);
        }
    }
}
