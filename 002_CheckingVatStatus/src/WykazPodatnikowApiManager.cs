/*
 * Performs the register API calls behind VatStatus and turns every outcome into a Status plus out
 * values. Each public method asks the supplied IServerAddressManager for a URL and passes it to
 * one worker: SearchSubject for a single subject, SearchSubjectUsingAccount for a list, or
 * CheckSubjectAccount for an account answer. Every worker runs the same sequence.
 * ConnectToServerApi tests reachability and sends a GET, RestResponseCheckStatus vets the HTTP
 * result, and then the JSON body is deserialised with RestSharp and checked for the expected
 * parts. Exceptions at each level are caught and reported as failed statuses rather than thrown.
 */
namespace CheckingVatStatus
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using CheckingVatStatus.Entitites;
    using CheckingVatStatus.Enums;
    using CheckingVatStatus.Interfaces;
    using ExceptionExtensionProject;
    using RestSharp;
    using RestSharp.Serialization.Json;
    using StatusOperacji;
    using Nordazo.InternetConnection;


    public static class WykazPodatnikowApiManager
    {
        #region Metody prywatne

        /// <summary>
        /// Examines only non-OK responses. Any 200 response passes here, even with an empty body,
        /// leaving content checks to the caller's deserialisation. For other status codes the
        /// checks run in order: first a transport error, then an empty body, and otherwise the body
        /// is read as the API's error object.
        /// </summary>
        public static Status RestResponseCheckStatus(IRestResponse restResponse, JsonDeserializer jsonDeserializer)
        {
            var dataGettingStatus = new Status(true);

            try
            {
                if (restResponse.StatusCode != HttpStatusCode.OK)
                {
                    // Transport failures such as a refused connection show up here, because
                    // RestSharp records them on the response rather than throwing. Details joins
                    // the error message and the exception text on two lines.
                    if (restResponse.ErrorException != null ||
                        !string.IsNullOrEmpty(restResponse.ErrorMessage))
                    {
                        dataGettingStatus.Success = false;
                        dataGettingStatus.Message = Texts.Errors.GettingResponseError;
                        dataGettingStatus.Details = restResponse.ErrorMessage + Environment.NewLine + restResponse.ErrorException;

                        return dataGettingStatus;
                    }
                    else if (string.IsNullOrEmpty(restResponse.Content))
                    {
                        dataGettingStatus.Success = false;
                        // The no-content text is appended directly to the general error text, so
                        // the two form a single message.
                        dataGettingStatus.Message = Texts.Errors.GettingResponseError + Texts.Errors.NoContent;

                        return dataGettingStatus;
                    }
                    else
                    {
                        // If the body does not deserialise as ResponseException, the exception is
                        // caught below and reported as a subject-data error with its details.
                        var apiArgumentExceptions = jsonDeserializer.Deserialize<ResponseException>(restResponse);

                        dataGettingStatus.Success = false;
                        dataGettingStatus.Message = Texts.Errors.GettingResponseError;
                        dataGettingStatus.Details = apiArgumentExceptions != null ? apiArgumentExceptions.ToString() : null;

                        return dataGettingStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                dataGettingStatus.Success = false;
                dataGettingStatus.Message = Texts.Errors.GettingSubjectDataError;
                dataGettingStatus.Details = ex.ErrorInfo();
            }

            return dataGettingStatus;
        }


        /// <summary>
        /// Po przekazaniu jako parametru numeru konta,
        /// metoda zwraca informację o firmach powiązanych z danym kontem bankowym.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="searchedValue"></param>
        /// <param name="subjectList"></param>
        /// <param name="requestId"></param>
        /// <returns></returns>
        private static Status SearchSubjectUsingAccount(
            string address,
            string searchedValue,
            out List<Subject> subjectList,
            out string requestId)
        {
            // Outputs are cleared first, so every early return leaves subjectList null and
            // requestId empty.
            subjectList = null;
            requestId = string.Empty;
            var dataGettingStatus = new Status(true);

            try
            {
                IRestResponse serverResponse;

                // A failed connection status is returned unchanged, so its message still names the
                // connection problem.
                var connectToApi = ConnectToServerApi(address, out serverResponse);

                if (!connectToApi.Success)
                {
                    return connectToApi;
                }

                var jsonDeserializer = new JsonDeserializer();
                var responseStatus = RestResponseCheckStatus(serverResponse, jsonDeserializer);

                if (!responseStatus.Success)
                {
                    return responseStatus;
                }

                // A 200 response is expected to hold the list envelope. A body of another shape
                // yields nulls or an exception, and both are handled below.
                var responseResult = jsonDeserializer.Deserialize<GetSubjectListResponse>(serverResponse);

                if (responseResult != null &&
                    responseResult.Result != null)
                {
                    // An empty list that comes with a request id means the register answered but
                    // holds no subject for this account, so it gets a readable not-found message
                    // quoting the value. An empty list without a request id falls through to the
                    // generic error below.
                    if ((responseResult.Result.SubjectList == null ||
                        !responseResult.Result.SubjectList.Any()) &&
                        !string.IsNullOrEmpty(responseResult.Result.RequestId))
                    {
                        dataGettingStatus.Success = false;
                        dataGettingStatus.Message = NoResultsFromApiTextGenerate(
                            VatStatusApiMethod.SEARCH_BY_ACCOUNT, 
                            searchedValue);

                        return dataGettingStatus;
                    }
                }

                // Catches missing parts of the body and the empty list without a request id. Only
                // a non-empty list reaches the outputs.
                if (responseResult == null ||
                    responseResult.Result == null ||
                    responseResult.Result.SubjectList == null ||
                    !responseResult.Result.SubjectList.Any())
                {
                    dataGettingStatus.Success = false;
                    dataGettingStatus.Message = Texts.Errors.GettingSubjectDataError;

                    return dataGettingStatus;
                }

                subjectList = responseResult.Result.SubjectList;
                requestId = responseResult.Result.RequestId;
            }
            catch (Exception ex)
            {
                dataGettingStatus.Success = false;
                dataGettingStatus.Message = Texts.Errors.GettingSubjectDataError;
                dataGettingStatus.Details = ex.ErrorInfo();
            }

            return dataGettingStatus;
        }


        private static Status SearchSubject(
            string address,
            VatStatusApiMethod vatStatusApiMethod,
            string searchedValue,
            out Subject subject,
            out string requestId)
        {
            // Follows the same flow as the account search, but expects a single subject. A
            // response that carries a request id but no subject counts as not found, and any other
            // missing part counts as a data error.
            subject = null;
            requestId = string.Empty;
            var dataGettingStatus = new Status(true);

            try
            {
                IRestResponse serverResponse;

                var connectToApi = ConnectToServerApi(address, out serverResponse);

                if (!connectToApi.Success)
                {
                    return connectToApi;
                }

                var jsonDeserializer = new JsonDeserializer();
                var responseStatus = RestResponseCheckStatus(serverResponse, jsonDeserializer);

                if (!responseStatus.Success)
                {
                    return responseStatus;
                }

                var responseResult = jsonDeserializer.Deserialize<GetSubjectResponse>(serverResponse);

                if (responseResult != null &&
                    responseResult.Result != null &&
                    responseResult.Result.Subject == null &&
                    !string.IsNullOrEmpty(responseResult.Result.RequestId))
                {
                    dataGettingStatus.Success = false;
                    dataGettingStatus.Message = NoResultsFromApiTextGenerate(
                        vatStatusApiMethod, 
                        searchedValue);

                    return dataGettingStatus;
                }

                if (responseResult == null ||
                    responseResult.Result == null ||
                    responseResult.Result.Subject == null)
                {
                    dataGettingStatus.Success = false;
                    dataGettingStatus.Message = Texts.Errors.GettingSubjectDataError;

                    return dataGettingStatus;
                }

                subject = responseResult.Result.Subject;
                requestId = responseResult.Result.RequestId;
            }
            catch (Exception ex)
            {
                dataGettingStatus.Success = false;
                dataGettingStatus.Message = Texts.Errors.GettingSubjectDataError;
                dataGettingStatus.Details = ex.ErrorInfo();
            }

            return dataGettingStatus;
        }


        private static string NoResultsFromApiTextGenerate(
            VatStatusApiMethod vatStatusApiMethod, string searchedValue)
        {
            // For SEARCH_BY_REGON and the value "123456785", the text gets "REGON: " and the
            // quoted value before the closing sentence. A blank value adds neither label nor
            // value. A method without a label case, such as an account check, adds only the quoted
            // value.
            var returnValue = new StringBuilder("Podmiot o wybranym numerze ");

            if (!string.IsNullOrWhiteSpace(searchedValue))
            {
                switch (vatStatusApiMethod)
                {
                    case VatStatusApiMethod.SEARCH_BY_NIP:
                        returnValue.Append("NIP: ");
                        break;
                    case VatStatusApiMethod.SEARCH_BY_REGON:
                        returnValue.Append("REGON: ");
                        break;
                    case VatStatusApiMethod.SEARCH_BY_ACCOUNT:
                        returnValue.Append("konta bankowego: ");
                        break;
                }

                returnValue.Append("\"" + searchedValue + "\" ");
            }

            returnValue.Append("nie figuruje w rejestrze VAT Ministerstwa Finansów.");

            return returnValue.ToString();
        }


        private static Status ConnectToServerApi(string address, out IRestResponse serverResponse)
        {
            serverResponse = null;
            var status = new Status(true);

            try
            {
                // Reachability is tested against the configured base address, not the full request
                // URL. A failure returns before any request is sent, joining the general and the
                // checker's messages.
                var checkConnection = ConnectionChecker.Instance.CheckConnection(Properties.Settings.Default.WykazPodatnikowVatSerwerApi);

                if (!checkConnection.Success)
                {
                    status.Success = false;
                    status.Message = Texts.Errors.ApiConnectionError + " " + checkConnection.Message;
                    status.Details = checkConnection.Details;

                    return status;
                }

                // Each call creates a new client and sends a plain GET. serverResponse stays null
                // only when a failure returns before this point, and callers return that status
                // before touching the response.
                var client = new RestClient(new Uri(address));
                var request = new RestRequest { Method = Method.GET };
                serverResponse = client.Execute(request);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.Errors.GettingResponseError;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }


        private static Status CheckSubjectAccount(
            string address,
            out string checkAccountResult,
            out string requestId)
        {
            checkAccountResult = string.Empty;
            requestId = string.Empty;
            var dataGettingStatus = new Status(true);

            try
            {
                IRestResponse serverResponse;

                var connectToApi = ConnectToServerApi(address, out serverResponse);

                if (!connectToApi.Success)
                {
                    return connectToApi;
                }

                var jsonDeserializer = new JsonDeserializer();
                var responseStatus = RestResponseCheckStatus(serverResponse, jsonDeserializer);

                if (!responseStatus.Success)
                {
                    return responseStatus;
                }

                var responseResult = jsonDeserializer.Deserialize<CheckAccountResponse>(serverResponse);

                // An empty AccountAssigned value is reported as no results, and the message names
                // no identifier because only the URL is known here.
                if (responseResult == null ||
                    responseResult.Result == null ||
                    string.IsNullOrEmpty(responseResult.Result.AccountAssigned))
                {
                    dataGettingStatus.Success = false;
                    dataGettingStatus.Message = Texts.Errors.NoResults;

                    return dataGettingStatus;
                }

                // The raw answer text is passed up unchanged; VatStatus interprets it.
                checkAccountResult = responseResult.Result.AccountAssigned;
                requestId = responseResult.Result.RequestId;
            }
            catch (Exception ex)
            {
                dataGettingStatus.Success = false;
                dataGettingStatus.Message = Texts.Errors.GettingDataError;
                dataGettingStatus.Details = ex.ErrorInfo();
            }

            return dataGettingStatus;
        }

        #endregion


        #region Metody publiczne

        public static Status SearchByNip(
            string nip,
            string date,
            IServerAddressManager serverAddressManager,
            out Subject subject,
            out string requestId)
        {
            subject = null;
            // requestId starts as null, but the worker resets it to empty at once. It stays null
            // only if building the address throws, for example when serverAddressManager is null.
            requestId = null;
            Status getDataResult = new Status(true);

            try
            {
                // The NIP is passed along as well, so a not-found message can quote it.
                getDataResult = SearchSubject(
                    serverAddressManager.SearchByNipGetAddress(nip, date),
                    VatStatusApiMethod.SEARCH_BY_NIP,
                    nip,
                    out subject,
                    out requestId);
            }
            catch (Exception ex)
            {
                // Catches failures outside the worker, mainly from the address manager call, since
                // the worker handles its own exceptions.
                getDataResult.Success = false;
                getDataResult.Message = Texts.Errors.GettingDataError;
                getDataResult.Details = ex.ErrorInfo();
            }

            return getDataResult;
        }


        public static Status SearchByRegon(
            string regon,
            string date,
            IServerAddressManager serverAddressManager,
            out Subject subject,
            out string requestId)
        {
            subject = null;
            requestId = null;
            Status status = new Status(true);

            try
            {
                // Same flow as the NIP search, with the REGON path and the REGON label in any
                // not-found message.
                status = SearchSubject(
                    serverAddressManager.SearchByRegonGetAddress(regon, date),
                    VatStatusApiMethod.SEARCH_BY_REGON,
                    regon,
                    out subject,
                    out requestId);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.Errors.GettingDataError;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }


        public static Status SearchByAccount(
            string account,
            string date,
            IServerAddressManager serverAddressManager,
            out List<Subject> subjectList,
            out string requestId)
        {
            subjectList = null;
            requestId = null;
            Status status = new Status(true);

            try
            {
                // The account number is the searched value quoted in any not-found message.
                status = SearchSubjectUsingAccount(
                    serverAddressManager.SearchByAccountGetAddress(account, date),
                    account,
                    out subjectList,
                    out requestId);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.Errors.GettingDataError;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }


        public static Status CheckAccountByNip(
            string nip,
            string account,
            string date,
            IServerAddressManager serverAddressManager,
            out string checkAccountResult,
            out string requestId)
        {
            checkAccountResult = null;
            requestId = null;
            Status status = new Status(true);

            try
            {
                // The NIP, account and date go only into the URL, so they are not available to any
                // message the worker builds.
                status = CheckSubjectAccount(
                    serverAddressManager.CheckAccountByNipGetAddress(nip, account, date),
                    out checkAccountResult,
                    out requestId);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.Errors.GettingDataError;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }


        public static Status CheckAccountByRegon(
            string regon,
            string account,
            string date,
            IServerAddressManager serverAddressManager,
            out string checkAccountResult,
            out string requestId)
        {
            checkAccountResult = null;
            requestId = null;
            Status status = new Status(true);

            try
            {
                // Same flow as the NIP check; only the path segment of the URL differs.
                status = CheckSubjectAccount(
                    serverAddressManager.CheckAccountByRegonGetAddress(regon, account, date),
                    out checkAccountResult,
                    out requestId);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = Texts.Errors.GettingDataError;
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        #endregion
    }
}
