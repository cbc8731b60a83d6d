/*
 * Talks to a local RALLATO Studio service over HTTP at a localhost port taken from connector
 * settings. Connect must succeed before any other request: it makes two PUTs to /connect, one to
 * get a challenge and one to connect, and keeps a bearer token computed from the challenge plus
 * the message URL from the second reply. The patient requests serialize a RallatoContracts
 * request, send it to that message URL through Put and pass the reply's message to
 * CheckResponseMessage, which throws on a nonzero return code. Image bytes and long-poll results
 * are fetched with GETs carrying the same token. Disconnect clears the token, the URL and the flag
 * so that Connect performs the handshake again.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Automator.Utility;
using Patient = Automator.Connector.Patient;
using AssetCategory = Automator.Connector.AssetCategory;

namespace Automator.RALLATOStudioConnector.OPPWebAPI
{
	public class RallatoClient
	{
		/// <summary>
		/// Set only after both handshake steps succeed; while it is true, Connect returns at once
		/// and keeps the existing token and message URL.
		/// </summary>
		private bool Connected { get; set; }
		private string Endpoint { get; }
		private string AuthorizationToken { get; set; }
		private string MessageUrl { get; set; }
		private readonly JavaScriptSerializer _jss = new JavaScriptSerializer();
		private readonly HttpClient _httpClient = new HttpClient();
		/// <summary>
		/// A separate client with no timeout lets ImageReady's long poll wait for as long as the
		/// service takes, so only the cancellation token ends it early; the shared client keeps its
		/// default timeout for every other call.
		/// </summary>
		private readonly HttpClient _pollClient = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		/// <summary>
		/// Put records this before EnsureSuccessStatusCode, so it also holds the status of a failed
		/// PUT; the GET methods never update it.
		/// </summary>
		public HttpStatusCode LastHttpStatusCode { get; private set; }

		public RallatoClient()
		{
			Endpoint = "http://localhost:" + ConnectorSettings.RallatoPort;
			Connector.Logger.LogInfo("Initialized Rallato Client with endpoint: " + Endpoint);
		}

		public async Task Connect(CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Connecting to RALLATO Studio service.");

			if (Connected)
			{
				Connector.Logger.LogInfo("Already connected.");
				return;
			}

			try
			{
				// Send a challenge request and get a challenge response back, retrieve the challenge (X) from it, compute the authorization token.
				var responseString = await Put(Endpoint + "/connect", RallatoContracts.GetChallengeRequest(), cancellationToken).ConfigureAwait(false);
				var challengeResponse = _jss.Deserialize<RallatoContracts.ChallengeResponse>(responseString);
				CheckResponseMessage(challengeResponse.message);
				// The token must exist before the second PUT, because Put adds the bearer header
				// only when the token is non-empty; the first PUT goes out without one.
				AuthorizationToken = ComputeToken(challengeResponse.message.challenge);

				// Send a connect request and get a conect response back, retrieve the MessageURL from the response.
				responseString = await Put(Endpoint + "/connect", RallatoContracts.GetConnectRequest(), cancellationToken);
				var connectResponse = _jss.Deserialize<RallatoContracts.ConnectResponse>(responseString);
				CheckResponseMessage(connectResponse.message);
				MessageUrl = connectResponse.message.messageURL;
				Connected = true;
			}
			catch (HttpRequestException e)
			{
				throw new Exception("Could not connect to the RALLATO Studio service. Error: " + e.Message, e);
			}
		}

		public void Disconnect()
		{
			Connector.Logger.LogInfo("Disconnecting from the RALLATO Studio service.");
			AuthorizationToken = string.Empty;
			MessageUrl = string.Empty;
			Connected = false;
		}

		/// <summary>
		/// Like the other patient requests, this sends to MessageUrl and so depends on a completed
		/// Connect.
		/// </summary>
		public async Task<RallatoContracts.ImageResponseMessage> RequestImages(string patientGuid, CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Requesting images.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetImagesRequest(FixId(patientGuid)), cancellationToken);
			var imageResponse = _jss.Deserialize<RallatoContracts.ImageResponse>(responseString);
			CheckResponseMessage(imageResponse.message);
			return imageResponse.message;
		}

		public async Task<RallatoContracts.CTDataResponseMessage> RequestCTData(string patientGuid, CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Requesting ctdata.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetCTDataRequest(FixId(patientGuid)), cancellationToken);
			var ctResponse = _jss.Deserialize<RallatoContracts.CTDataResponse>(responseString);
			CheckResponseMessage(ctResponse.message);
			return ctResponse.message;
		}

		public async Task<RallatoContracts.ThreeDeeSurfacesResponseMessage> RequestThreeDeeSurfaces(string patientGuid, CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Requesting 3dsurfaces.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetThreeDeeSurfacesRequest(FixId(patientGuid)), cancellationToken);
			var surfacesResponse = _jss.Deserialize<RallatoContracts.ThreeDeeSurfaceResponse>(responseString);
			CheckResponseMessage(surfacesResponse.message);
			return surfacesResponse.message;
		}

		/// <summary>
		/// Fetches a URL taken from an Image2D (URL or previewURL) with the bearer token and
		/// decodes the bytes; a non-success status throws before any decoding.
		/// </summary>
		public async Task<Bitmap> GetImage(string url, CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Getting image.");
			_httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthorizationToken);
			using (var response = await _httpClient.GetAsync(url, cancellationToken))
			{
				response.EnsureSuccessStatusCode();
				return BitmapUtility.LoadBitmapFromBytes(await response.Content.ReadAsByteArrayAsync());
			}
		}

		/// <summary>
		/// The url is the pollURL from an Acquire reply, and the GET blocks until the service
		/// answers. Unlike the PUT-based calls, the return code is not checked here and the
		/// deserialized message is returned as is.
		/// </summary>
		public async Task<RallatoContracts.ImageResponseMessage> ImageReady(string url, CancellationToken cancellationToken)
		{
			Connector.Logger.LogInfo("Contacting LongPollURL");

			_pollClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthorizationToken);
			using (var response = await _pollClient.GetAsync(url, cancellationToken))
			{
				response.EnsureSuccessStatusCode();

				var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				Connector.Logger.LogInfo("Response json: " + responseString);
				return _jss.Deserialize<RallatoContracts.ImageResponse>(responseString).message;
			}
		}

		public async Task ViewImage(string patientGuid, string imageGuid)
		{
			Connector.Logger.LogInfo("Viewing image.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetViewDataRequest(FixId(patientGuid), imageGuid), CancellationToken.None).ConfigureAwait(false);
			var response = _jss.Deserialize<RallatoContracts.Response>(responseString);
			CheckResponseMessage(response.message);
		}

		public async Task UpdatePatient(Patient patient, bool silent)
		{
			Connector.Logger.LogInfo("Updating patient.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetUpdatePatientRequest(FixId(patient.Guid), patient, silent), CancellationToken.None).ConfigureAwait(false);
			var response = _jss.Deserialize<RallatoContracts.Response>(responseString);
			CheckResponseMessage(response.message);
		}

		public async Task<RallatoContracts.AcquireResponse> Acquire(string patientGuid)
		{
			Connector.Logger.LogInfo("Acquiring for patient.");
			var responseString = await Put(MessageUrl, RallatoContracts.GetAcquireRequest(FixId(patientGuid)), CancellationToken.None).ConfigureAwait(false);
			var response = _jss.Deserialize<RallatoContracts.AcquireResponse>(responseString);
			CheckResponseMessage(response.message);
			return response;
		}

		/// <summary>
		/// Shared by every JSON request: serializes the request, adds the token when there is one,
		/// PUTs the body and returns the response text, throwing HttpRequestException on a
		/// non-success status.
		/// </summary>
		private async Task<string> Put(string endPoint, RallatoContracts.Request request, CancellationToken cancellationToken)
		{
			var json = _jss.Serialize(request);
			Connector.Logger.LogInfo("Putting message. Json: " + json);

			if (!string.IsNullOrEmpty(AuthorizationToken))
				_httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthorizationToken);

			using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
			using (var response = await _httpClient.PutAsync(endPoint, content, cancellationToken).ConfigureAwait(false))
			{
				LastHttpStatusCode = response.StatusCode;
				response.EnsureSuccessStatusCode();
				var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				Connector.Logger.LogInfo("Response json: " + responseString);
				return responseString;
			}
		}

		/// <summary>
		/// The log line has the form "patient operation images.response returned 0:...". Any
		/// nonzero returnCode, negative ones included, raises an Exception with that same text, and
		/// a null message throws on the first property access.
		/// </summary>
		private void CheckResponseMessage(RallatoContracts.ResponseMessage responseMessage)
		{
			var message = $"{responseMessage.contract} operation {responseMessage.operation} returned {responseMessage.returnCode}:{responseMessage.returnMessage}";
			Connector.Logger.LogInfo(message);
			if (responseMessage.returnCode != 0)
				throw new Exception(message);
		}

		/// <summary>
		/// The token is the lowercase hex MD5 of the ASCII bytes of the id followed by the
		/// challenge: 16 hash bytes give 32 characters, and each byte becomes two digits, so byte
		/// 10 becomes "0a".
		/// </summary>
		private static string ComputeToken(string challenge)
		{
			var id = "YOUR-RALLATO-CLIENT-ID";
			var toBeHashed = id + challenge;
			byte[] hash;
			using (var md5 = MD5.Create())
			{
				hash = md5.ComputeHash(Encoding.ASCII.GetBytes(toBeHashed));
			}

			var sb = new StringBuilder();
			foreach (var b in hash)
			{
				sb.Append(b.ToString("x2"));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Applied to every patient id sent. With the setting on, a negative numeric id keeps only
		/// its low 32 bits, read as unsigned: "-1" becomes "4294967295" and "-2" becomes
		/// "4294967294". Non-numeric, zero and positive ids pass through unchanged.
		/// </summary>
		private string FixId(string patientId)
		{
			if (!ConnectorSettings.FixNumericalIds)
				return patientId;

			if (long.TryParse(patientId, out var intId) && intId < 0)
				patientId = ((uint)intId).ToString(CultureInfo.InvariantCulture);

			return patientId;
		}

		/// <summary>
		/// CEPHALOGRAM and PANORAMIC both map to Panorex. PICTURE becomes Photo only when teeth is
		/// true and Other otherwise. The match is case-sensitive, and any other string throws.
		/// </summary>
		public static AssetCategory RallatoModalityToAssetCategory(string modality, bool teeth)
		{
			switch (modality)
			{
				case "CEPHALOGRAM":
				case "PANORAMIC":
					return AssetCategory.Panorex;
				case "INTRAORAL":
					return AssetCategory.IntraoralXray;
				case "PICTURE":
					return teeth ? AssetCategory.Photo : AssetCategory.Other;
				case "CT_DATA":
					return AssetCategory.ThreeDeeVolume;
				case "DENTAL_SCAN":
					return AssetCategory.ThreeDeeModel;
				default:
					throw new ArgumentOutOfRangeException("Unknown RALLATOStudio modality: " + modality);
			}
		}
	}
}
