/*
 * Gets the current date and time from a web time service whose URL comes from application
 * settings, and falls back to the local clock when that fails. A connectivity check on the URL
 * runs first; only if it succeeds is the reply downloaded and deserialized into CurrentDate. Every
 * step records its outcome in one Status object, and any exception is caught and turned into a
 * failed status. The returned DateTimeResult pairs that status with either the server date or
 * DateTime.Now.
 */
using System;
using System.Net;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using CyvoLin.Entities;
using CyvoLin.Entities.CurrentDateTime;
using CyvoLin.Properties;
using Newtonsoft.Json;
using StatusOperacji;

namespace CyvoLin
{
    public abstract class DateTimeProvider
    {
        public static DateTimeResult GetCurrentDateTimeFromServerOrLocalSystem()
        {
            DateTime? currentDateTime = null;
            Status status = new Status(true);
            string currentDateTimeServerApi = Settings.Default.CurrentDateTimeServerApi;
            try
            {
                // A failed check replaces the default status, so the checker's own message and
                // details reach the caller and the download is skipped.
                Status connectionStatus = CheckInternetConnection(currentDateTimeServerApi);
                if (!connectionStatus.Success)
                    status = connectionStatus;

                if (status.Success)
                {
                    using (WebClient webClient = new WebClient())
                    {
                        Exception exceptionMessen;
                        // Deserialization errors come back as a null result plus the exception;
                        // errors thrown by DownloadString are caught by the outer catch instead.
                        var currentDate = TryDeserialize<CurrentDate>(webClient.DownloadString(currentDateTimeServerApi), out exceptionMessen);
                        if (currentDate == null)
                        {
                            status.Success = false;
                            status.Message = ExceptionExtension.ErrorInfo(exceptionMessen);
                        }
                        else if (!currentDate.Status || currentDate.Response == null || !currentDate.Response.Date.HasValue)
                        {
                            // A reply that parsed still counts as a failure when its Status flag
                            // is false, Response is missing or Response.Date is empty.
                            status.Success = false;
                            status.Message = Resources2.ResourceStreamHost.iSAXxhjqf(0);
                            var errorCode = currentDate.ErrorCode;
                            if (errorCode.HasValue)
                                status.Details = errorCode.ToString() + Resources2.ResourceStreamHost.iSAXxhjqf(100);
                            // The server message is always appended, after the error code and a
                            // resource string when a code is present, or on its own when there is
                            // none.
                            status.Details += currentDate.Message;
                        }
                        else
                        {
                            currentDateTime = currentDate.Response.Date;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Resources2.ResourceStreamHost.iSAXxhjqf(0);
                status.Details = ExceptionExtension.ErrorInfo(ex);
            }

            // The success path only runs when Date has a value, so CurrentDateTime is never null
            // on return; callers tell server time from local time by the status.
            if (!status.Success)
                currentDateTime = DateTime.Now;

            var dateTimeResult = new DateTimeResult();
            dateTimeResult.StatusGettingDateFromServer = status;
            dateTimeResult.CurrentDateTime = currentDateTime;
            return dateTimeResult;
        }

        private static Status CheckInternetConnection(string url) => ConnectionChecker.Instance.CheckConnection(url);

        /// <summary>
        /// On success the exception is null. When Json.NET throws, the method returns default(T),
        /// which is null for CurrentDate, and passes the exception out.
        /// </summary>
        private static T TryDeserialize<T>(string json, out Exception exceptionMessen)
        {
            exceptionMessen = null;
            var result = default(T);
            try
            {
                result = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                exceptionMessen = ex;
                return result;
            }
            return result;
        }
    }

}
