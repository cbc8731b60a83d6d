/*
 * Translates upstream V3 patient and media results into this server's API types. Patient lists are
 * copied field by field. Media lists are filtered first: each item needs a logical name that
 * starts with one of a fixed set of known names, and the name is cut down to that prefix. An item
 * may also have to match a creation date and share an anatomic region. The remaining items are
 * converted and then paged. Image status codes are reduced to three outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MediaInfo = Sirona.Api.AppServices.V3.Types.Media.MediaInfo;
using FindingInfo = Sirona.Api.AppServices.V3.Types.Media.FindingInfo;

namespace SidexisLinkServer.API_Mapping
{
    /// <summary>
    /// Optional media filters. DateTime.MinValue for the date, or null or empty regions, means no
    /// filter. A PageSize of zero or less turns off paging, and PageIndex is zero-based.
    /// </summary>
    public class FilterDefinition
    {
        public DateTime CreationDateTime { get; set; }
        public string AnatomicRegions { get; set; }
        public int PageSize { get; set; } 
        public int PageIndex { get; set; }
    }
    public class SidexisApiV3Mapper
    {
        /// <summary>
        /// Built on first use by MaskLogicalName and then reused by every later call.
        /// </summary>
        private static List<string> _validLogicalNames;

        /// <summary>
        /// The output array keeps the input's length and order. The Guid id is written in "D"
        /// format (hyphenated, no braces), and the sex enum is written as its name.
        /// </summary>
        public static API_Types.GetPatientListResponse MapPatientListResponse(Sirona.Api.AppServices.V3.Types.Patient.PatientList sidexisPatientList)
        {
            API_Types.GetPatientListResponse patientListResponse = new API_Types.GetPatientListResponse
            {
                OverallCount = sidexisPatientList.OverallCount,
                Patients = new API_Types.Patient[sidexisPatientList.Patients.Length]
            };

            for (int index = 0; index < sidexisPatientList.Patients.Length; index++)
            {
                Sirona.Api.AppServices.V3.Types.Patient.PatientInfo sidPatient = sidexisPatientList.Patients[index];
                API_Types.Patient apiPatient = new API_Types.Patient
                {
                    FirstName = sidPatient.FirstName,
                    LastName = sidPatient.LastName,
                    BirthDate = sidPatient.BirthDate,
                    Birthplace = sidPatient.Birthplace,
                    CardId = sidPatient.CardId,
                    EntryDate = sidPatient.EntryDate,
                    Id = sidPatient.Id.ToString("D"),
                    InsuranceNumber = sidPatient.InsuranceNumber,
                    IsReadOnly = sidPatient.IsReadOnly,
                    LastMediaDate = sidPatient.LastMediaDate,
                    Sex = sidPatient.Sex.ToString()
                };

                // AttendingDoctor stays null in the output when the input has none.
                if (sidPatient.AttendingDoctor != null)
                {
                    API_Types.Doctor attendingDoctor = new API_Types.Doctor()
                    {
                        FirstName = sidPatient.AttendingDoctor.FirstName,
                        LastName = sidPatient.AttendingDoctor.LastName
                    };

                    apiPatient.AttendingDoctor = attendingDoctor;
                }
                
                patientListResponse.Patients[index] = apiPatient;
            }

            return patientListResponse;
        }
        public static API_Types.GetMediaInfoListResponse MapMediaListResponse(List<MediaInfo> mediaInfos, bool includePreviews, FilterDefinition filters)
        {
            API_Types.GetMediaInfoListResponse mediaInfoListResponse = new API_Types.GetMediaInfoListResponse();
            mediaInfoListResponse.MediaInfos = new List<API_Types.MediaInfo>();
            for (int mediaInfoIndex = 0; mediaInfoIndex < mediaInfos.Count; mediaInfoIndex++)
            {
                string logicalName;
                // logicalName comes back as the masked known prefix and is used in the descriptor
                // below.
                if (!IncludeMediaInfoInResult(mediaInfos[mediaInfoIndex], filters.CreationDateTime, filters.AnatomicRegions, out logicalName))
                {
                    continue;
                }

                // The id joins the media Guid and its container hash with an underscore, so a
                // client id carries both parts.
                API_Types.MediaInfo convertedMediaInfo = new API_Types.MediaInfo
                {
                    Id = $"{mediaInfos[mediaInfoIndex].Id.ToString("D")}_{mediaInfos[mediaInfoIndex].ContainerHash}",
                    AnatomicRegions = mediaInfos[mediaInfoIndex].AnatomicRegions,
                    CreationTimeStamp = mediaInfos[mediaInfoIndex].CreationTimeStamp,
                    Descriptor = ConvertDescriptor(mediaInfos[mediaInfoIndex].Descriptor, logicalName),
                    Findings = ConvertFinding(mediaInfos[mediaInfoIndex].Findings),
                    IsXRay = mediaInfos[mediaInfoIndex].IsXRay,
                    Name = mediaInfos[mediaInfoIndex].Name
                };

                // The preview URL is left unset unless previews are requested.
                if (includePreviews)
                {
                    convertedMediaInfo.PreviewUri = mediaInfos[mediaInfoIndex].PreviewImageUrl;
                }

                mediaInfoListResponse.MediaInfos.Add(convertedMediaInfo);
            }
            // Counted after filtering but before paging, so it is the total across all pages.
            mediaInfoListResponse.OverallCount = mediaInfoListResponse.MediaInfos.Count;
            if (filters.PageSize <= 0)
            {
                return mediaInfoListResponse;
            }

            // A start offset beyond the list yields an empty page; for example, 23 items with
            // PageSize 10 and PageIndex 3 gives an offset of 30, which exceeds 23.
            if (filters.PageIndex * filters.PageSize > mediaInfoListResponse.MediaInfos.Count)
            {
                mediaInfoListResponse.MediaInfos.Clear();
                return mediaInfoListResponse;
            }
            // Items left from the page start. With 23 items and PageSize 10, PageIndex 1 leaves
            // 13, capped to 10 (items 10 to 19), and PageIndex 2 leaves 3 (items 20 to 22). An
            // offset equal to the count leaves 0 and gives an empty page.
            var range = mediaInfoListResponse.MediaInfos.Count - (filters.PageIndex * filters.PageSize);
            if (range > filters.PageSize)
            {
                mediaInfoListResponse.MediaInfos = mediaInfoListResponse.MediaInfos.GetRange(filters.PageIndex * filters.PageSize, filters.PageSize);
            }
            else
            {
                mediaInfoListResponse.MediaInfos = mediaInfoListResponse.MediaInfos.GetRange(filters.PageIndex * filters.PageSize, range);
            }
            return mediaInfoListResponse;
        }

        /// <summary>
        /// Produces one output finding per input finding, in order, copying regions, timestamp and
        /// title.
        /// </summary>
        public static API_Types.Finding[] ConvertFinding(FindingInfo[] findingInfos)
        {
            var arrayLength = findingInfos.Length;
            API_Types.Finding[] convertedFindings = new API_Types.Finding[arrayLength];
            for (int index = 0; index < arrayLength; index++)
            {
                API_Types.Finding convertedFinding = new API_Types.Finding
                {
                    AnatomicRegions = findingInfos[index].AnatomicRegions,
                    CreationTimeStamp = findingInfos[index].CreationTimeStamp,
                    Title = findingInfos[index].Title
                };

                convertedFindings[index] = convertedFinding;
            }
            return convertedFindings;
        }
        /// <summary>
        /// The descriptor takes the masked name passed in, not the input's own logical name.
        /// </summary>
        public static API_Types.MediaDescriptor ConvertDescriptor(Sirona.Api.AppServices.V3.Types.Media.DescriptorInfo descriptorInfo, string logicalNameToUse)
        {
            API_Types.MediaDescriptor convertedMediaDescriptor = new API_Types.MediaDescriptor
            {
                LogicalName = logicalNameToUse,
                ClassicTakeType = descriptorInfo.ClassicTakeType
            };

            return convertedMediaDescriptor;
        }

        /// <summary>
        /// 415 Unsupported Media Type becomes 400, 200 passes through, and any other code becomes
        /// 404.
        /// </summary>
        public static HttpStatusCode MapGetImageResponse(HttpStatusCode codeFromSidexis)
        {
            if (codeFromSidexis == HttpStatusCode.UnsupportedMediaType)
            {
                return HttpStatusCode.BadRequest;
            }
            if (codeFromSidexis == HttpStatusCode.OK)
            {
                return codeFromSidexis;
            }
            return HttpStatusCode.NotFound;
        }

        /// <summary>
        /// Returns the longest known name that prefixes the input. For example,
        /// "XRay2D.Extraoral.Panorama.X" matches "XRay2D", "XRay2D.Extraoral" and
        /// "XRay2D.Extraoral.Panorama", and the last of these is returned. No match gives an empty
        /// string, which excludes the item from results.
        /// </summary>
        private static string MaskLogicalName(string sidexisLogicalName)
        {
            if (_validLogicalNames == null)
            {
                BuildListOfValidLogicalNames();
            }
            string longestMatch = string.Empty;
            if (_validLogicalNames != null)
            {
                foreach (string validLogicalName in _validLogicalNames)
                {
                    if (sidexisLogicalName.StartsWith(validLogicalName) && (validLogicalName.Length > longestMatch.Length))
                    {
                        longestMatch = validLogicalName;
                    }
                }
            }
            if (string.IsNullOrEmpty(longestMatch))
            {
                return string.Empty;
            }
            // This equals longestMatch's text, because the input starts with it.
            return sidexisLogicalName.Substring(0, longestMatch.Length);
        }
        private static void BuildListOfValidLogicalNames()
        {
            _validLogicalNames = new List<string>
            {
                "Image2D",
                "Image2D.ColorPhoto",
                "Viewset.XRay2D.Intraoral",
                "XRay2D",
                "XRay2D.Intraoral",
                "XRay2D.Extraoral",
                "XRay2D.Extraoral.Ceph",
                "XRay2D.Extraoral.Panorama",
                "XRay2D.Extraoral.Transversal",
                "XRay3D.Volume",
                "XRay3D.Projection",
                "FS.Projection"
            };
        }

        /// <summary>
        /// Rules apply in order. An unknown logical name excludes the item, and with no filters set
        /// every other item passes.
        /// </summary>
        private static bool IncludeMediaInfoInResult(MediaInfo mediaInfo, DateTime creationDateFilter, string anatomicRegionsFilter, out string logicalName)
        {
            logicalName = MaskLogicalName(mediaInfo.Descriptor.LogicalName);
            if (string.IsNullOrEmpty(logicalName))
            {
                return false;
            }
            if ((creationDateFilter == DateTime.MinValue) && string.IsNullOrEmpty(anatomicRegionsFilter))
            {
                return true;
            }
            if (creationDateFilter != DateTime.MinValue)
            {
                // Compares calendar dates only, so any time on the filter's day matches.
                if (DateTime.Compare(mediaInfo.CreationTimeStamp.Date, creationDateFilter.Date) != 0)
                {
                    return false;
                }
            }
            if (string.IsNullOrEmpty(anatomicRegionsFilter))
            {
                return true;
            }
            // The regions filter is a '|'-separated list; for example, "A|B" keeps items whose
            // regions include A or B.
            string[] split = anatomicRegionsFilter.Split('|');
            return mediaInfo.AnatomicRegions.Intersect(split).ToArray().Length > 0;
        }
    }
}
