/*
 * Sends a JPK document through a gate service and blob storage. Settings are read from XML, and
 * the init-upload call posts a JSON file read from DocumentPath. Its reply, parsed into
 * InitUploadResponseOK, supplies the reference number and upload URL that the Azure upload,
 * finish-upload and status calls then use. The Send methods return raw response bodies, error
 * bodies included. The ProcessResponse methods turn those bodies into a typed Response plus a
 * Status.
 */
namespace IxraVo.JPK.Classes
{
    using IxraVo.JPK.Entities;
    using IxraVo.JPK.Entities.DocumentStatus;
    using IxraVo.JPK.Entities.InitUpload;
    using ExceptionExtensionProject;
    using StatusOperacji;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Auth;
    using Microsoft.WindowsAzure.Storage.Blob;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Xml.Serialization;
    using WzoryDrukowMechanizmy;

    public class JpkDocumentToolsForSending
    {
        /// <summary>
        /// Backing field for EncryptedAES; XmlSerializer fills it through the public property,
        /// which it reads and writes as base64 text.
        /// </summary>
        private byte[] encryptedAES;
        private string documentPath;

        /// <summary>
        /// Ścieżka do dokumentu
        /// </summary>
        public string DocumentPath { get => documentPath; set => documentPath = value; }
        /// <summary>
        /// Zaszyfrowany klucz AES
        /// </summary>
        public byte[] EncryptedAES { get => this.encryptedAES; set => this.encryptedAES = value; }

        /// <summary>
        /// Builds an instance by XML deserialization of the file at path. Only the public
        /// read/write properties DocumentPath and EncryptedAES are restored.
        /// </summary>
        public static Status LoadJpkDocumentTools(string path, out JpkDocumentToolsForSending jpkDocumentTools)
        {
            Status status = new Status(true);
            jpkDocumentTools = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(JpkDocumentToolsForSending));
                
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path, new System.Xml.XmlReaderSettings { IgnoreWhitespace = false }))
                {
                    jpkDocumentTools = (JpkDocumentToolsForSending)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "Wystąpił błąd podczas wczytywania pliku z konfiguracją wysyłania plików do JPK";
                status.Details = ex.ErrorInfo();
                return status;
            }

            return status;
        }

        public string SendDocumentInitUpload(string documentName)
        {
            string encodedUrl = string.Empty;

            using (var client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;

                try
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";

                    string url = IxraVo.Properties.Settings.Default.IxraVo_JPK_GateService + @"/jpk/init-upload";
                    // UploadString posts the file text unchanged as the JSON body, so the file
                    // must already hold the init-upload request. A missing file throws here and is
                    // not caught below.
                    encodedUrl = client.UploadString(url, File.ReadAllText(Path.Combine(this.DocumentPath, documentName)));
                }
                catch (WebException ex)
                {
                    if (ex.Response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream()))
                            return streamReader.ReadToEnd();
                    }
                }
            }

            return encodedUrl;
        }

        public string SendDocumentFinishUpload(JPK.Entities.InitUpload.InitUploadResponseOK response)
        {
            string encodedResult = string.Empty;
            string url;
            string jsonToSend;

            using (var client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;

                try
                {

                    FinishUploadRequest finishUploadRequest = new FinishUploadRequest();
                    finishUploadRequest.ReferenceNumber = response.ReferenceNumber;
                    finishUploadRequest.AzureBlobNameList = new List<string>();
                    // Only the first entry of the upload list is reported, matching
                    // SendToAzureServer, which uploads only to the first entry's URL.
                    finishUploadRequest.AzureBlobNameList.Add(response.RequestToUploadFileList.FirstOrDefault().BlobName);

                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    url = IxraVo.Properties.Settings.Default.IxraVo_JPK_GateService + @"/jpk/finish-upload";
                    jsonToSend = JsonConvert.SerializeObject(finishUploadRequest);

                    encodedResult = client.UploadString(url, jsonToSend);

                }


                catch (WebException ex)
                {
                    if (ex.Response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream()))
                            return streamReader.ReadToEnd();
                    }
                }
            }

            return encodedResult;
        }

        public string SendDocumentGetStatus(string referenceNumber)
        {
            string result = string.Empty;

            using (WebClient client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;

                try
                {
                    // The reference number from the init-upload reply is appended to the path as
                    // given, and a GET is issued.
                    string url = IxraVo.Properties.Settings.Default.IxraVo_JPK_GateService + @"/jpk/status/" + referenceNumber;

                    result = client.DownloadString(url);
                }
                catch (WebException ex)
                {
                    if (ex.Response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream()))
                            return streamReader.ReadToEnd();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Tries the reply shapes in order: success, bad request, then internal server error.
        /// Status.Success is true only when the first parse yields a non-empty ReferenceNumber, so
        /// a body without one falls to the later shapes.
        /// </summary>
        public ProcessedResponse InitUploadProcessResponse(string result)
        {
            ProcessedResponse pr = new ProcessedResponse();
            Status status = new Status(false);

            JPK.Entities.InitUpload.InitUploadResponseOK res = DrukProgramMechanizmy.ParseJson<JPK.Entities.InitUpload.InitUploadResponseOK>(result);

            if (res != null && !string.IsNullOrEmpty(res.ReferenceNumber))
            {
                status.Success = true;
                pr.Response = res;
            }
            else
            {
                InitUploadResponseBadRequest p = DrukProgramMechanizmy.ParseJson<InitUploadResponseBadRequest>(result);

                if (p != null && (!string.IsNullOrEmpty(p.Code)))
                {
                    pr.Response = p;
                }
                else
                {
                    // Last resort: Response takes whatever ParseJson returns for this shape, with
                    // no further check, and Status stays unsuccessful.
                    InternalServerError e = DrukProgramMechanizmy.ParseJson<InternalServerError>(result);
                    pr.Response = e;
                }
            }

            pr.Status = status;
            return pr;
        }

        public ProcessedResponse FinishUploadProcessResponse(string result)
        {
            ProcessedResponse finished = new ProcessedResponse();
            Status status = new Status(false);

            // Success requires the body to equal "Process finished" exactly, case included. In
            // that case Response is never assigned here.
            if (string.Compare(result, "Process finished") == 0)
            {
                status.Success = true;
            }
            else
            {
                JPK.Entities.FinishUpload.FinishUploadResponseBadRequest p = DrukProgramMechanizmy.ParseJson<JPK.Entities.FinishUpload.FinishUploadResponseBadRequest>(result);
                finished.Response = p;

                // The bad-request parse is kept only if it has a non-empty Message; otherwise it
                // is replaced by the internal-server-error parse.
                if (p == null || string.IsNullOrEmpty(p.Message))
                {
                    InternalServerError e = DrukProgramMechanizmy.ParseJson<InternalServerError>(result);
                    finished.Response = e;
                }
            }
            finished.Status = status;
            return finished;
        }

        /// <summary>
        /// Same order as InitUploadProcessResponse, but the test field is Code for both the success
        /// and bad-request shapes. A body that parses as StatusResponseOK with a non-empty Code is
        /// therefore taken as success before the bad-request shape is tried.
        /// </summary>
        public ProcessedResponse StatusProcessResponse(string result)
        {
            ProcessedResponse rp = new ProcessedResponse();
            Status status = new Status(false);

            StatusResponseOK p = DrukProgramMechanizmy.ParseJson<StatusResponseOK>(result);

            if (p != null && (!string.IsNullOrEmpty(p.Code)))
            {
                status.Success = true;
                rp.Response = p;
            }
            else
            {
                StatusResponseBadRequest bq = DrukProgramMechanizmy.ParseJson<StatusResponseBadRequest>(result);

                if (bq != null && (!string.IsNullOrEmpty(bq.Code)))
                {
                    rp.Response = bq;
                }
                else
                {
                    InternalServerError e = DrukProgramMechanizmy.ParseJson<InternalServerError>(result);
                    rp.Response = e;
                }
            }

            rp.Status = status;
            return rp;
        }

        public Status SendToAzureServer(JPK.Entities.InitUpload.InitUploadResponseOK response, byte[] data)
        {
            Status status = new Status(true);

            try
            {
                Uri sasUri = new Uri(response.RequestToUploadFileList.FirstOrDefault().Url);
                string storageAccountUri = sasUri.GetLeftPart(UriPartial.Path);
                string sasToken = sasUri.Query;

                CloudBlockBlob blob = new CloudBlockBlob(new Uri(storageAccountUri), new StorageCredentials(sasToken));

                // The whole byte array is uploaded from position 0, so data must already be the
                // final payload to store.
                using (MemoryStream ms = new MemoryStream(data, writable: true))
                {
                    blob.UploadFromStream(ms);
                }
            }
            catch (StorageException e)
            {
                status.Success = false;
                status.Message = "Wystąpił błąd podczas wysyłania do usług azure";
                // RequestInformation may be null. In that case Details is left unset and only
                // Message describes the error.
                RequestResult result = e.RequestInformation;
                if (result != null)
                {
                    status.Details = $"Wystąpił błąd podczas wysyłania do usług azure.\n Kod błędu:{result.HttpStatusCode}, {Environment.NewLine}  Szczegóły: {result.HttpStatusMessage}";
                }
            }
            catch (Exception e)
            {
                status.Success = false;
                status.Message = "Wystąpił błąd podczas wysyłania do usług azure";
                status.Details = e.ErrorInfo();
            }

            return status;
        }
    }
}
