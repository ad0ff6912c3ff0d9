/*
 * Static helpers for JPK document versions that share no state. GetJpkFaVersionInfoFromServer
 * checks connectivity to the DrukiWebService client's endpoint before asking it for the newest
 * document version and the minimal invoice version. It turns every failure into a
 * StatusOperacji.Status instead of throwing. CompareVersions parses two version strings with
 * System.Version and reports which is higher, again signalling failure through the status.
 * GetJpkEwpDocumentType picks a document type from a year.
 */
using System;
using System.Linq;
using BraneTor.JPK.Shared.Entities;
using BraneTor.JPK.Shared.Enums;
using ExceptionExtensionProject;
using Foy16sUTQ0IfJK7JEug;
using Nordazo.InternetConnection;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.JPK.Shared.Helpers
{
    using System;
    using System.Runtime.CompilerServices;

    public abstract class DocumentVersionInfoHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocumentVersionInfo GetJpkFaVersionInfoFromServer()
        {
            // Status starts successful and stays so only if the connection check passes and the
            // service reply has Status true.
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            string jpkFaVersion = null;
            string minJpkIncomeDocVersion = null;
            try
            {
                // The using block disposes the client on every path, including when an exception
                // leaves the block.
                using (var client = DrukiWebServiceConnectionProxy.Instance.GetClient())
                {
                    var uri = client.Endpoint.Address.Uri.AbsoluteUri;
                    // The client's own endpoint is probed first, so no service call is made when
                    // it is unreachable; the checker's message and details are copied unchanged.
                    var status1 = ConnectionChecker.Instance.CheckConnection(uri);
                    if (!status1.Success)
                    {
                        status.Success = false;
                        status.Message = status1.Message;
                        status.Details = status1.Details;
                    }
                    else
                    {
                        InformacjaODokumencie infoOJpk = client.PobierzInformacjeONajnowszejWersjiDokumentu(2);
                        // A null reply and a reply with Status false both count as failures; the
                        // null-conditional below keeps Details null rather than throwing for a
                        // null reply.
                        if (infoOJpk != null && infoOJpk.Status)
                        {
                            jpkFaVersion = infoOJpk.WersjaDokumentu;
                            minJpkIncomeDocVersion = infoOJpk.MinimalnaWersjaFaktury;
                        }
                        else
                        {
                            status.Success = false;
                            status.Message = cPs3oiULo1woflmGR7p.hAK8gy5oSi(68748);
                            status.Details = infoOJpk?.Komunikat;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from obtaining the client, ends here, so the method
                // never throws. Callers must check Status before trusting the version strings.
                status.Success = false;
                status.Message = cPs3oiULo1woflmGR7p.hAK8gy5oSi(68866);
                status.Details = ex.ErrorInfo();
            }
            return  new DocumentVersionInfo(status, jpkFaVersion, minJpkIncomeDocVersion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static VersionComparerInfo CompareVersions(string firstVersion, string secondVersion)
        {
            var status = new StatusOperacji.Status(true);
            // The result stays NO_DATA unless both strings parse.
            var versionCompareResult = VersionCompareResult.NO_DATA;
            try
            {
                // Each input gets a fixed suffix appended when it lacks a fixed marker text,
                // before parsing. A null input throws here and is reported by the catch block.
                if (!firstVersion.Contains(cPs3oiULo1woflmGR7p.hAK8gy5oSi(20134)))
                    firstVersion = firstVersion + cPs3oiULo1woflmGR7p.hAK8gy5oSi(69008);
                if (!secondVersion.Contains(cPs3oiULo1woflmGR7p.hAK8gy5oSi(20134)))
                    secondVersion = secondVersion + cPs3oiULo1woflmGR7p.hAK8gy5oSi(69008);
                Version result1;
                // The first string is parsed before the second, so when both are invalid only the
                // first one is reported.
                bool result2 = Version.TryParse(firstVersion, out result1);
                Version result3;
                if (result2)
                {
                    result2 = Version.TryParse(secondVersion, out result3);
                    if (result2)
                    {
                        // The comparison is numeric per component. For 1.2 and 1.10, 2 < 10 gives
                        // SECOND_IS_HIGHER, unlike a plain string comparison.
                        var num = result1.CompareTo(result3);
                        if (num > 0)
                        {
                            versionCompareResult = VersionCompareResult.FIRST_IS_HIGHER;
                        }
                        else if (num < 0)
                        {
                            versionCompareResult = VersionCompareResult.SECOND_IS_HIGHER;
                        }
                        else
                        {
                            versionCompareResult = VersionCompareResult.SAME;
                        }
                    }
                    else
                    {
                        if (status.Success)
                        {
                            status.Success = false;
                            status.Message = cPs3oiULo1woflmGR7p.hAK8gy5oSi(69016);
                            // Details embed the text after any suffix was appended, not the
                            // caller's original string.
                            status.Details = cPs3oiULo1woflmGR7p.hAK8gy5oSi(69246) + secondVersion + cPs3oiULo1woflmGR7p.hAK8gy5oSi(37492);
                        }
                    }
                }
                else if (status.Success)
                {
                    status.Success = false;
                    status.Message = cPs3oiULo1woflmGR7p.hAK8gy5oSi(69016);
                    status.Details = cPs3oiULo1woflmGR7p.hAK8gy5oSi(69126) + firstVersion + cPs3oiULo1woflmGR7p.hAK8gy5oSi(37492);
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = cPs3oiULo1woflmGR7p.hAK8gy5oSi(69016);
                status.Details = ex.ErrorInfo();
            }
            return  new VersionComparerInfo(status, versionCompareResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DostawcaDrukowProject.Enums.DocumentType GetJpkEwpDocumentType(int year)
        {
            DostawcaDrukowProject.Enums.DocumentType jpkFaDocType;
            // Years up to and including 2020 map to JPK_EWP and later years map to JPK_EWP_2; for
            // example, 2020 gives JPK_EWP and 2021 gives JPK_EWP_2.
            if (year <= 2020)
            {
                jpkFaDocType = DostawcaDrukowProject.Enums.DocumentType.JPK_EWP;
            }
            else
            {
                jpkFaDocType = DostawcaDrukowProject.Enums.DocumentType.JPK_EWP_2;
            }
            return jpkFaDocType;
        }
    }
}
