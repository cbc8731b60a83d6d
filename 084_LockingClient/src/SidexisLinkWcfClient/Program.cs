/*
 * Reads a JSON media-info list, collects the Guid prefix of each item's Id into an OR query, and
 * runs one search through a lazily opened WCF proxy. Each returned record's Key is written into
 * the matching item's ImageNumber, and the whole list is printed as JSON. Any exception ends the
 * run with no output.
 */
using System;
using LockingClient.WcfHelper;
using System.ServiceModel;
using OwsCore.Data.MediaManagement.Contracts;
using OwsCore.Tools.Extensions.Query;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using OwsCore.Data.Dto;
using SidexisLinkServer.API_Types;

namespace SidexisLinkWcfClient
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Both the service base URL and the JSON file path are needed.
                if (args.Length < 2)
                {
                    return;
                }

                var remotingBaseUrl = args[0];
                var getMediaInfoListResponseText = File.ReadAllText(args[1]);
                var getMediaInfoListResponse = JsonConvert.DeserializeObject<GetMediaInfoListResponse>(getMediaInfoListResponseText);
                var guids = new OrQueryList();
                foreach (var mediaInfo in getMediaInfoListResponse.MediaInfos)
                {
                    // An Id such as "<guid>_3" yields "<guid>"; an Id without an underscore is
                    // used whole.
                    var guidOnly = mediaInfo.Id.Split('_')[0];
                    guids.AddQueryEntry("Guid", new Guid(guidOnly));
                }

                ServicePointManager.ServerCertificateValidationCallback += delegate (
                object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
                {
                    // This accepts a server certificate only when there are no SSL policy errors.
                    return errors == SslPolicyErrors.None;
                };

                var baseUri = remotingBaseUrl;
                var clientProxy =
                    new WcfClientProxy<IMediaBaseDataService>("mediaBaseServiceEndpoint", $"{baseUri}/mediaBaseService");
                // This first call on Value creates and opens the channel factory inside the proxy.
                var imageInfos = clientProxy.Value.SearchMediaBaseDtos(guids, 0, 0);
                foreach (var dto in imageInfos)
                {
                    // Matching is ordinal string equality against the lowercase, hyphenated "D"
                    // format, so Id prefixes written in another form find no match.
                    var mediaItem = getMediaInfoListResponse.MediaInfos.FirstOrDefault(sourceMediaItem => sourceMediaItem.Id.Split('_')[0] ==
                                                                  dto.Guid.ToString("D"));
                    if (mediaItem == null)
                        continue;

                    mediaItem.ImageNumber = dto.Key;
                }
                Console.WriteLine(JsonConvert.SerializeObject(getMediaInfoListResponse));
            }
            catch
            {
                // ignored
            }
        }
    }
}
