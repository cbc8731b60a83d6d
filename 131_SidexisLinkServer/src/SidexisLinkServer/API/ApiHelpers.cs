/*
 * Builds JSON reply strings and status objects for the API, masks name fields in request text, and
 * runs an external command-line tool to rework a media list response. UpdateImageNumber serializes
 * the response to a temporary file. StartSidexisWcfClient passes the server URL and that file's
 * path to the tool, with SecureSpaces quoting the path when it holds spaces. When the tool's
 * standard output is not empty, it is parsed back in as the new response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SidexisLinkServer.API_Types;

namespace SidexisLinkServer.API
{
    public class ApiHelpers
    {
        public static Status CreateStatus(HttpStatusCode status, string message)
        {
            var result = new Status {Code = (int) status, Message = message};
            return result;
        }

        public static string CreateStatusResult(HttpStatusCode status, string message)
        {
            return CreateResultString(new StatusResponse { Status = CreateStatus(status, message) });
        }

        /// <summary>
        /// Takes a raw int so that codes outside HttpStatusCode can be sent; for example (404, "x")
        /// yields a Status with Code 404 and Message "x", wrapped in a StatusResponse and
        /// serialized.
        /// </summary>
        public static string CreateStatusResult(int status, string message)
        {
            return CreateResultString(new StatusResponse { Status = new Status {Code = status, Message = message} });
        }

        public static string CreateResultString<T>(T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// The response is passed by ref because it may be replaced wholesale by the object parsed
        /// from the tool's output. When the tool fails or prints nothing, the caller keeps its
        /// original object. An empty list (OverallCount 0) skips the tool entirely.
        /// </summary>
        public static void UpdateImageNumber(string sidexisServerUrl, ref GetMediaInfoListResponse mediaListResponse)
        {
            if (mediaListResponse.OverallCount == 0)
                return;

            var jsonInput = CreateResultString(mediaListResponse);
            var tempFile = Path.GetTempFileName();
            File.WriteAllText(tempFile, jsonInput);
            var result = StartSidexisWcfClient(sidexisServerUrl, tempFile);
            if (!String.IsNullOrEmpty(result))
            {
                mediaListResponse = JsonConvert.DeserializeObject<GetMediaInfoListResponse>(result);
            }
            // The delete comes after the tool has exited, because the tool reads the file by its
            // path.
            File.Delete(tempFile);
        }

        public static String SecureSpaces(String path)
        {
            if (string.IsNullOrEmpty(path)) return string.Empty;
            // Example: C:\Temp Files\a.json becomes "C:\Temp Files\a.json" with surrounding
            // quotes, so the command line keeps it as one argument; a null or empty path gives an
            // empty string.
            return path.Contains(" ") ? "\"" + path + "\"" : path;
        }

        public static string AnonymizerRequest(dynamic jsonRequest)
        {
            string byFirstname = jsonRequest.FirstName;
            string byLastname = jsonRequest.LastName;
            var byToString = jsonRequest.ToString();

            // Masking runs only when a first or last name is set; otherwise the request text is
            // returned as is. Each CRLF-separated line containing LastName" or FirstName" is
            // swapped for a fixed line whose value is "...", so "FirstName": "abc" becomes
            // "FirstName": "...".
            if (!String.IsNullOrEmpty(byFirstname) || !String.IsNullOrEmpty(byLastname))
            {
                var lines = Regex.Split(byToString, "\r\n");
                var result = new List<string>();

                foreach (string line in lines)
                {
                    if (line.Contains("LastName\""))
                        result.Add("  \"LastName\": \"...\",");
                    else if (line.Contains("FirstName\""))
                        result.Add("  \"FirstName\": \"...\",");
                    else
                        result.Add(line);
                }
                byToString = string.Join("\r\n", result);
            }
            return byToString;
        }

        private static String StartSidexisWcfClient(String sidexisServerUrl, String jsonInputFile)
        {
            try
            {
                var dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (dirName == null) return "";
                // The tool is expected in a Tools folder beside the running assembly.
                var sidexisLinkWcfClientExe = Path.Combine(dirName, "Tools", "SidexisLinkWcfClient.exe");
                var args = sidexisServerUrl + " " + SecureSpaces(jsonInputFile);
                var process = new Process()
                {
                    StartInfo =
                    {
                        UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true,
                        FileName = sidexisLinkWcfClientExe, Arguments = args
                    }
                };

                process.Start();
                // Standard output is read to its end before WaitForExit, so the child cannot block
                // on a full output pipe while the parent waits for it.
                var result = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                process.Close();
                return result;
            }
            catch (Exception)
            {
                // Any failure to start the tool or read its output returns an empty string, which
                // UpdateImageNumber treats as keeping the original response.
                return "";
            }
        }

    }
}
