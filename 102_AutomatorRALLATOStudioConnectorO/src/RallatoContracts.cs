/*
 * Defines the JSON shapes exchanged with the RALLATO Studio service and factory methods that build
 * the requests RallatoClient sends. Property names are lowercase because JavaScriptSerializer uses
 * member names unchanged as JSON keys. Every factory wraps a message in a Request with header
 * version "1.0" and a contract/operation pair, using "connect" for the two handshake steps and
 * "patient" for everything else. Derived message classes add patient or data ids. Each response
 * type pairs a Header with a ResponseMessage subclass, so the client can check the common return
 * code on any reply.
 */
using System;
using System.Globalization;
using Patient = Automator.Connector.Patient;

namespace Automator.RALLATOStudioConnector.OPPWebAPI
{
	public class RallatoContracts
	{
		#region Requests

		/// <summary>
		/// The first handshake step; the reply is read as a ChallengeResponse, and its challenge
		/// feeds the token computation.
		/// </summary>
		public static Request GetChallengeRequest()
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new RequestMessage
				{
					contract = "connect",
					operation = "challenge.request",
					context = "{ }"
				}
			};
		}

		/// <summary>
		/// Sent second, once the token exists; the reply is read as a ConnectResponse, which
		/// supplies the message URL.
		/// </summary>
		public static Request GetConnectRequest()
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new RequestMessage
				{
					contract = "connect",
					operation = "connect.request",
					context = "{ }"
				}
			};
		}

		/// <summary>
		/// patientGuid arrives already passed through FixId, so it can differ from patient.Guid.
		/// The birthdate is formatted year-month-day with the time of day dropped, the gender's
		/// string form is uppercased, and true for silent is sent as "YES".
		/// </summary>
		public static Request GetUpdatePatientRequest(string patientGuid, Patient patient, bool silent)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new UpdatePatientRequestMessage
				{
					contract = "patient",
					operation = "update.request",
					context = "{ }",
					patient = new RALLATOPatient()
					{
						firstName = patient.FirstName,
						middleName = patient.MiddleInitial,
						lastName = patient.LastName,
						id = patientGuid,
						birthdate = patient.DateOfBirth.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
						gender = patient.Gender.ToString().ToUpper()
					},
					silent = silent ? "YES" : "NO"
				}
			};
		}

		/// <summary>
		/// The reply is an AcquireResponse, whose pollURL is later passed to ImageReady.
		/// </summary>
		public static Request GetAcquireRequest(string patientGuid)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new PatientRequestMessage
				{
					contract = "patient",
					operation = "acquire.request",
					context = "{ }",
					patientId = patientGuid
				}
			};
		}

		/// <summary>
		/// dataId carries the image id that the service should display.
		/// </summary>
		public static Request GetViewDataRequest(string patientGuid, string imageGuid)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new ImageRequestMessage
				{
					contract = "patient",
					operation = "viewData.request",
					context = "{ }",
					patientId = patientGuid,
					dataId = imageGuid
				}
			};
		}

		public static Request GetImagesRequest(string patientGuid)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new PatientRequestMessage
				{
					contract = "patient",
					operation = "images.request",
					context = "{ }",
					patientId = patientGuid
				}
			};
		}

		/// <summary>
		/// Has the same shape as the images request; only the operation name differs, and the reply
		/// is read as a CTDataResponse.
		/// </summary>
		public static Request GetCTDataRequest(string patientGuid)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new PatientRequestMessage
				{
					contract = "patient",
					operation = "ctdata.request",
					context = "{ }",
					patientId = patientGuid
				}
			};
		}

		public static Request GetThreeDeeSurfacesRequest(string patientGuid)
		{
			return new Request
			{
				header = new Header { version = "1.0" },
				message = new PatientRequestMessage
				{
					contract = "patient",
					operation = "3dsurfaces.request",
					context = "{ }",
					patientId = patientGuid
				}
			};
		}

		#endregion

		#region Responses

		#region Base classes

		public class Header
		{
			public string version { get; set; }
		}

		public class RequestMessage
		{
			public string contract { get; set; }
			public string operation { get; set; }
			/// <summary>
			/// The factories always set this to the text "{ }", which is serialized as a JSON
			/// string rather than an object.
			/// </summary>
			public string context { get; set; }
		}

		public class Request
		{
			public Header header { get; set; }
			public RequestMessage message { get; set; }
		}

		/// <summary>
		/// This is the common part of every reply. returnCode 0 means success, and anything else is
		/// treated as failure by RallatoClient.
		/// </summary>
		public class ResponseMessage
		{
			public string contract { get; set; }
			public string operation { get; set; }
			public int returnCode { get; set; }
			public string returnMessage { get; set; }
		}

		public class Response
		{
			public Header header { get; set; }
			public ResponseMessage message { get; set; }
		}

		#endregion

		#region Connect

		public class ChallengeMessage : ResponseMessage
		{
			public string challenge { get; set; }
		}

		public class ChallengeResponse
		{
			public Header header { get; set; }
			public ChallengeMessage message { get; set; }
		}

		public class ConnectMessage : ResponseMessage
		{
			/// <summary>
			/// Becomes the target of every PUT after the handshake, until Disconnect clears it.
			/// </summary>
			public string messageURL { get; set; }
		}

		public class ConnectResponse
		{
			public Header header { get; set; }
			public ConnectMessage message { get; set; }
		}

		#endregion

		#region Patient

		/// <summary>
		/// The patient record sent by update.request; middleName receives the connector patient's
		/// middle initial.
		/// </summary>
		public class RALLATOPatient
		{
			public string id { get; set; }
			public string firstName { get; set; }
			public string lastName { get; set; }
			public string middleName { get; set; }
			public string birthdate { get; set; }
			public string gender { get; set; }
		}

		public class PatientRequestMessage : RequestMessage
		{
			public string patientId { get; set; }
		}

		public class UpdatePatientRequestMessage : PatientRequestMessage
		{
			/// <summary>
			/// This is a public field rather than a property; JavaScriptSerializer writes public
			/// fields as well, so it still appears in the JSON.
			/// </summary>
			public RALLATOPatient patient;
			/// <summary>
			/// Holds the text "YES" or "NO" instead of a boolean.
			/// </summary>
			public string silent { get; set; }
		}

		public class Size2D
		{
			public int width { get; set; }
			public int height { get; set; }
		}

		public class PixelSpacing2D
		{
			public double row { get; set; }
			public double column { get; set; }
		}

		/// <summary>
		/// URL and previewURL are fetched with RallatoClient.GetImage. toothNumbers may be empty for
		/// images not tied to teeth.
		/// </summary>
		public class Image2D
		{
			public string id { get; set; }
			public PixelSpacing2D pixelSpacing { get; set; }
			/// <summary>
			/// Converted to an asset category by RallatoClient.RallatoModalityToAssetCategory,
			/// which throws on values it does not know.
			/// </summary>
			public string modality { get; set; }
			/// <summary>
			/// Kept as the raw text from the service; nothing here parses it.
			/// </summary>
			public string acquisitionDateTime { get; set; }
			public int[] toothNumbers { get; set; }
			public string URL { get; set; }
			public string previewURL { get; set; }
		}

		public class ImageRequestMessage : RequestMessage
		{
			public string patientId { get; set; }
			public string dataId { get; set; }
		}

		public class ImageResponseMessage : ResponseMessage
		{
			public Image2D[] images { get; set; }
		}

		public class ImageResponse
		{
			public Header header { get; set; }
			public ImageResponseMessage message { get; set; }
		}

		public class CTData
		{
			public string id { get; set; }
			public string acquisitionDateTime { get; set; }
			public int[] toothNumbers { get; set; }
			/// <summary>
			/// A CT scan carries only a preview URL, with no full-data URL as Image2D has.
			/// </summary>
			public string previewURL { get; set; }
		}

		public class CTDataResponseMessage : ResponseMessage
		{
			public CTData[] scans { get; set; }
		}

		public class CTDataResponse
		{
			public Header header { get; set; }
			public CTDataResponseMessage message { get; set; }
		}

		public class ThreeDeeSurface
		{
			public string id { get; set; }
			public string acquisitionDateTime { get; set; }
			/// <summary>
			/// Passed through as text; no mapping of it is defined here.
			/// </summary>
			public string type { get; set; }
			public int[] toothNumbers { get; set; }
			public string previewURL { get; set; }
		}

		public class ThreeDeeSurfacesResponseMessage : ResponseMessage
		{
			/// <summary>
			/// Uses the JSON key "scans", the same key as the CT reply, so the two are told apart
			/// only by the request that produced them.
			/// </summary>
			public ThreeDeeSurface[] scans { get; set; }
		}

		public class ThreeDeeSurfaceResponse
		{
			public Header header { get; set; }
			public ThreeDeeSurfacesResponseMessage message { get; set; }
		}

		#endregion

		#region Acquire
		/// <summary>
		/// pollURL is passed to RallatoClient.ImageReady to wait for the images produced by this
		/// acquisition.
		/// </summary>
		public class AcquireMessage : ResponseMessage
		{
			public string pollURL { get; set; }
		}

		public class AcquireResponse
		{
			public Header header { get; set; }
			public AcquireMessage message { get; set; }
		}
		#endregion

		#endregion
	}
}
