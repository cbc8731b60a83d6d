using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Automator.Pelnero;
using BitFactory.Logging;

namespace Automator.Connector
{
    /// <summary>
    /// Provides manager functionality for Automator.Connector.Connectors, including loading, patient selection and metadata, preview, diagnostic and acquisition requests.
    /// </summary>
    public class ConnectorManager
    {
        /// <summary>
        /// Indicates all or some of the Automator.Connector.Connectors are loading.
        /// </summary>
        public bool IsLoadingConnectors { get; private set; } = true;

        /// <summary>
        /// Indicates whether or not any Automator.Connector.Connector's have loaded successfully.
        /// </summary>
        public bool AreConnectorsLoaded { get; private set; }

        /// <summary>
        /// Gets the IConectors for which assemblies were loaded successfully.
        /// </summary>
        public IConnector[] Connectors => this._connectorHelpers.Select(helper => helper.Connector).ToArray();

        /// <summary>
        /// Gets a value indicating whether all of the Automator.Connector.Connectors are idle.
        /// </summary>
        public bool AreConnectorsIdle => this._connectorHelpers.All(helper => helper.ConnectorState == ConnectorState.Idle);

        /// <summary>
        /// Gets a value indicating whether or not any Automator.Connector.Connectors have requested metadata and await its return.
        /// </summary>
        public bool IsMetadataRequested => this._connectorHelpers.Any(helper => helper.ConnectorState.HasFlag(ConnectorState.MetadataRequested));

        /// <summary>
        /// Gets all of the ConnectorMetadata from all of the Automator.Connector.Connectors.
        /// </summary>
        public ConnectorMetadata[] ConnectorMetadata
        {
            get
            {
                var allMetadata = new List<ConnectorMetadata>(100);
                foreach (var helper in this._connectorHelpers)
                {
                    allMetadata.AddRange(helper.Metadata);
                }

                return allMetadata.ToArray();
            }
        }

        /// <summary>
        /// Occurs when an Automator.Connector.Connector is returning metadata.
        /// </summary>
        public event EventHandler<ConnectorMetadata> MetadataReady;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector has returned the last of the requested metadata.
        /// </summary>
        public event EventHandler<bool> MetadataComplete;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector is returning an asset preview.
        /// </summary>
        public event EventHandler<ConnectorPreview> PreviewReady;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector has returned the last of the requested previews.
        /// </summary>
        public event EventHandler PreviewsComplete;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector is returning an asset diagnostic.
        /// </summary>
        public event EventHandler<ConnectorDiagnostic> DiagnosticReady;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector has returned the last of the requested diagnostics.
        /// </summary>
        public event EventHandler DiagnosticsComplete;

        /// <summary>
        /// Occurs when an Automator.Connector.Connector acquires an image.
        /// </summary>
        public event EventHandler<ConnectorAcquisition> AcquisitionOccurred;

        // loaded connector helpers
        private ConnectorHelper[] _connectorHelpers = new ConnectorHelper[0];

        // Logs to be written by connectors
        private CompositeLogger Logger { get; }

        // helper variable to track if meta data changed
        private bool _metadataChanged = false;

        /// <summary>
        /// Initializes a new instance of Automator.Connector.ConnectorManager.
        /// </summary>
        /// <param name="logger">Logger to use for connector messages.</param>
        public ConnectorManager(CompositeLogger logger)
        {
            this.Logger = logger;
        }

        private void ConnectorHelper_MetadataReady(object sender, ConnectorMetadata e)
        {
            this.MetadataReady?.Invoke(this, e);
        }

        private void ConnectorHelper_MetadataComplete(object sender, bool e)
        {
            if (e)
                this._metadataChanged = true;

            if (this.IsMetadataRequested)
                return;

            bool metadataChanged = this._metadataChanged;
            this._metadataChanged = false;
            this.MetadataComplete?.Invoke(this, metadataChanged);
        }

        private void ConnectorHelper_PreviewReady(object sender, ConnectorPreview e)
        {
            this.PreviewReady?.Invoke(this, e);
        }

        private void ConnectorHelper_PreviewsComplete(object sender, EventArgs e)
        {
            if (this._connectorHelpers.Any(helper => helper.ConnectorState.HasFlag(ConnectorState.PreviewsRequested)))
                return;

            this.PreviewsComplete?.Invoke(this, e);
        }

        private void ConnectorHelper_DiagnosticReady(object sender, ConnectorDiagnostic e)
        {
            this.DiagnosticReady?.Invoke(this, e);
        }

        private void ConnectorHelper_DiagnosticsComplete(object sender, EventArgs e)
        {
            if (this._connectorHelpers.Any(helper => helper.ConnectorState.HasFlag(ConnectorState.DiagnosticRequested)))
                return;

            this.DiagnosticsComplete?.Invoke(this, e);
        }

        private void ConnectorHelper_AcquisitionOccurred(object sender, ConnectorAcquisition e)
        {
            this.AcquisitionOccurred?.Invoke(this, e);
        }

        /// <summary>
        /// Loads connectors from the executable's directory.
        /// </summary>
        /// <param name="licensedConnectors">array of connectors licensed for this version</param>
        /// <param name="additionalInfo">additional licensing information to be passed to connectors</param>
        public void LoadConnectors(string[]licensedConnectors, string[] additionalInfo)
        {
            // abort if connectors are already loaded
            if (this._connectorHelpers.Length > 0)
            {
                throw new Exception("Connectors have already been loaded!");
            }

            this.IsLoadingConnectors = true;

            // determine the path for the source dlls (presumably the exe directory)
            string assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(assemblyLocation))
            {
                assemblyLocation = Application.ExecutablePath;
            }

            // create an empty connector list
            List<ConnectorHelper> connectorHelpers = new List<ConnectorHelper>(0);

            // search directory for compatible connector dlls
            foreach (var assemblyPath in Directory.GetFiles(assemblyLocation, "Smart Image * Connector.dll", SearchOption.TopDirectoryOnly))
            {
                if (Path.GetFileName(assemblyPath) == "Smart Image Sample Connector.dll" && !AutomatorSettings.AllowSampleConnector)
                    continue;

                // ensure code host has valid digital signature

                try
                {
                    var authenticodeDigitalSignature = X509Certificate.CreateFromSignedFile(assemblyPath);
                    var authenticodeSignature = new X509Certificate2(authenticodeDigitalSignature);
                    if (!string.Equals(authenticodeSignature.Subject, "CN=GalneZo Imaging Inc, O=GalneZo Imaging Inc, STREET=100 Sample Ave, STREET=STE 100, L=Sampleton, S=Samplestate, PostalCode=00000, C=US") &&
                        !string.Equals(authenticodeSignature.Subject, "CN=\"GalneZo Imaging, Inc.\", O=\"GalneZo Imaging, Inc.\", STREET=100 Sample Ave, STREET=STE 100, L=Sampleton, S=Samplestate, PostalCode=00000, C=US") &&
                        !string.Equals(authenticodeSignature.Subject, "CN=\"GalneZo Imaging, Inc.\", O=\"GalneZo Imaging, Inc.\", S=Samplestate, C=US"))
                    {
                        this.Logger.LogError("Invalid digital signature: " + authenticodeSignature.Subject);
                        continue;
                    }
                    var string1 = authenticodeSignature.PublicKey.Key.ToXmlString(false);
                    var string2 = "<RSAKeyValue><Modulus>voNMzziDSjtljwSCtapBfVI8YHJCKVJvyaoT6Cffp70uVMXDgMA27P6RjUhZx9J2TuvwtnSs0iaFbTTT97NfoXkOe7BtoezL8fMuTKQYyN+d2kq9yhyJnFa5/tlqX9ks2Cq64XByCfU2nGu62xGtRXDShJ17MW9hRIx0dblMc2AlOCg9XfDtWb2FC2siTdOiZ5so6W2Rz58p1cimdd+hEYZtlxe6MOLYkpITLA3t75npmZQPqPHiKzh1pgWYDH8zOFI0YXxnjKyPdgX2kRqnhLolBCqmp6v6uKxuPjwj2pGqbO3diIFxe2wFMK7N4QdE7FoveS6jqQ5g6AupJq5ytw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    var string3 = "<RSAKeyValue><Modulus>u8axuJmqn0+/LpsXRCFvP2BpROoYs9+9K4DdTLd/6yMjMX0SKB2uZP5LpufArZVUGObTxM2WLOC8CMJtbIJ535K4OR3d+8mhVtpndnEec/jG+eJWTB1A8Vn3R7oC8x6s6XJqMqu+1KMnDPRfM5k1cqVm4UGfs6AQ9/FG9WjU0u+nLfXZyeH3E3DkHhiPfOyyRJK8yYxqPTMzdV0IBhJoMFvBPgd3lFGLvrR4CW5orheHQOiY0Htk/5QLpTcDFL3w8hWopnM/glia8TG5/ilFWwIOLb2Z7jtsOJPtTQyWiU080frHw6QvKZ48Kg8UEG84phUdt4ReRYXXu75pTNSYyQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    var string4 = "<RSAKeyValue><Modulus>qTXFSXazr/9cEd9XTiR+HGJUuSriirgwFbeH09kTCjPmSSe7zTRmgROINcqTc7iuYgLzqBpwdyTSV4e86R9WIttkd6cWo4a4hhJtpsUj5XrqTZ/5zgl6ZtmFNgQamIabqeA9fS0GRMEuvgajWgdAUnV7X8NUtZfnGGVHV6KLOFxP34mxh1p763FGD1jh5i23zsuDjJNsw/cPP50qzY3ZqXuNDrQtqvznhonOoF5tU6bzzQ66/bey30Zv0WGYHFcxnfIk2G1UkvA8uc4YKQ21MLJZCg829qrwQflnAuv+RRTTJB8rUhES9/6+8idHW25f82yr6Vc/jKfSfMFDg2m+L+2cCX67z/ybnqNONIPyK58IifHgqB8DvCKUhQ89oqyqTRochHSe655Jk7p2R1Zut7f+wsDEk0xc1vE/g4N6rbdCGkjWp8+IrpJRqVq0imj5fx+MOEtPjyqJgYk7tIqiyrFXokeY4jMiysfq0izlQhlCTEf0DcuolMbJBFtq6G88tJsqQAt2yJDkyYww20e+B304RPIUWCC4De33nTQvkNrduY18fssCFmDyl3+zUGwN1uiPxlz9hDrTy4QhW1VU872odrAlJhp646XjxELk35NqVHvcQEidN0umpU+I526d2onw21Y4teCGyKCx9ApzbGqCR+eCDy5jEsDNp88qN5k=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    if (!string.Equals(string1, string2) && !string.Equals(string1, string3) && !string.Equals(string1, string4))
                    {
                        this.Logger.LogError("Invalid digital signature: " + string1);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.LogError("Invalid digital signature: " + ex.Message);
                    continue;
                }

                try
                {
                    Assembly connectorAssembly = Assembly.Load(AssemblyName.GetAssemblyName(assemblyPath));

                    Type connectorClass = connectorAssembly.ExportedTypes.FirstOrDefault(t => t.Name == "Connector");

                    if (connectorClass == null || connectorClass.FullName == null)
                    {
                        // can't find the Connector class in the assembly, so skip it
                        continue;
                    }

                    if (connectorClass.GetInterface("IConnector") == null)
                    {
                        // the IConnector interface isn't implemented, so skip it
                        continue;
                    }

                    IConnector connectorInstance = connectorAssembly.CreateInstance(connectorClass.FullName) as IConnector;
                    if (connectorInstance == null)
                    {
                        throw new Exception("Couldn't create the connector instance!");
                    }

                    if (!licensedConnectors.Contains(connectorInstance.Guid))
                        continue;

                    connectorInstance.SetLicensingInformation(additionalInfo[Array.IndexOf(licensedConnectors, connectorInstance.Guid)]);

                    ConnectorHelper helper = new ConnectorHelper(connectorInstance, this.Logger);
                    helper.MetadataReady += this.ConnectorHelper_MetadataReady;
                    helper.MetadataComplete += this.ConnectorHelper_MetadataComplete;
                    helper.PreviewReady += this.ConnectorHelper_PreviewReady;
                    helper.PreviewsComplete += this.ConnectorHelper_PreviewsComplete;
                    helper.DiagnosticReady += this.ConnectorHelper_DiagnosticReady;
                    helper.DiagnosticsComplete += this.ConnectorHelper_DiagnosticsComplete;
                    helper.AcquisitionOccurred += this.ConnectorHelper_AcquisitionOccurred;

                    connectorHelpers.Add(helper);
                }
                catch (Exception ex)
                {
                    this.Logger.LogError("Error loading connector assembly: " + assemblyPath + " Message: " + ex.Message);
                    if (ex.InnerException != null)
                    {
                        this.Logger.LogError("Inner exception: " + ex.InnerException.Message);
                        this.Logger.LogError(ex.InnerException);
                    }
                }
            }

            // remember the loaded connectors
            this._connectorHelpers = connectorHelpers.ToArray();

            this.IsLoadingConnectors = false;
            this.AreConnectorsLoaded = this._connectorHelpers.Length > 0;
        }

        /// <summary>
        /// Clears all references to currently loaded Automator.Connector.Connectors.
        /// </summary>
        public void ClearConnectors()
        {
            foreach (var helper in this._connectorHelpers)
            {
                helper.MetadataReady -= this.ConnectorHelper_MetadataReady;
                helper.MetadataComplete -= this.ConnectorHelper_MetadataComplete;
                helper.PreviewReady -= this.ConnectorHelper_PreviewReady;
                helper.PreviewsComplete -= this.ConnectorHelper_PreviewsComplete;
                helper.DiagnosticReady -= this.ConnectorHelper_DiagnosticReady;
                helper.DiagnosticsComplete -= this.ConnectorHelper_DiagnosticsComplete;
                helper.AcquisitionOccurred -= this.ConnectorHelper_AcquisitionOccurred;
                helper.ClearPatient();
            }
            this._connectorHelpers = new ConnectorHelper[0];
            this.AreConnectorsLoaded = false;
        }

        /// <summary>
        /// Informs all Automator.Connector.Connectors of the currently selected Automator.Pelnero.Patient.
        /// </summary>
        /// <param name="patient">Currently selected Automator.Pelnero.Patient.</param>
        public void SelectPatient(Pelnero.Patient patient)
        {
            foreach (var helper in this._connectorHelpers)
            {
                helper.SelectPatient(patient.ToConnectorPatient(helper.Connector.Guid, this.Logger));
            }
        }

        /// <summary>
        /// Informs all Automator.Connector.Connectors to clear all metadata and asset cache data.  Ordinarily, cache data is retained for as long as possible and simply replaced when necessary.
        /// </summary>
        public void ClearPatient()
        {
            foreach (var helper in this._connectorHelpers)
            {
                helper.ClearPatient();
            }
        }

        /// <summary>
        /// Requests that all Automator.Connector.Connectors return metadata about their Automator.Connector.Asset's.
        /// </summary>
        public void RequestMetadata()
        {
            this._metadataChanged = false;
            foreach (var helper in this._connectorHelpers)
            {
                helper.RequestMetadata();
            }
        }

        /// <summary>
        /// Requests that the Automator.Connector.Connectors return Automator.Connector.ConnectorPreview's of their Automator.Connector.Asset's, specified by an array of ConnectorAssetPairs.
        /// </summary>
        /// <param name="requestPairs">Array of ConnectorAssetPairs of the Automator.Connector.Asset's from which previews are desired.</param>
        public void RequestPreviews(ConnectorAssetPair[] requestPairs)
        {
            foreach (string connectorGuid in requestPairs.Select(r => r.ConnectorGuid).Distinct())
            {
                this._connectorHelpers.First(helper => helper.Connector.Guid == connectorGuid).RequestPreviews(requestPairs.Where(r => r.ConnectorGuid == connectorGuid).Select(r => r.AssetGuid).ToArray());
            }
        }

        /// <summary>
        /// Checks whether or not an Automator.Connector.ConnectorPreview has already been cached for a given ConnectorAssetPair.
        /// </summary>
        /// <param name="requestPair">ConnectorAssetPair of an Automator.Connector.Asset whose Automator.Connector.ConnectorPreview is to be retrieved.</param>
        /// <returns></returns>
        public bool HasCachedPreview(ConnectorAssetPair requestPair)
        {
            return this._connectorHelpers.First(helper => helper.Connector.Guid == requestPair.ConnectorGuid).HasCachedPreview(requestPair.AssetGuid);
        }

        /// <summary>
        /// Gets the cached already Automator.Connector.ConnectorPreview for a given ConnectorAssetPair.
        /// </summary>
        /// <param name="requestPair">ConnectorAssetPair of an Automator.Connector.Asset whose Automator.Connector.ConnectorPreview is to be retrieved.</param>
        /// <returns></returns>
        public ConnectorPreview GetCachedPreview(ConnectorAssetPair requestPair)
        {
            return this._connectorHelpers.First(helper => helper.Connector.Guid == requestPair.ConnectorGuid).GetCachedPreview(requestPair.AssetGuid);
        }

        /// <summary>
        /// Requests that the Automator.Connector.Connectors return Automator.Connector.ConnectorDiagnostic's of their Automator.Connector.Asset's, specified by an array of ConnectorAssetPairs.
        /// </summary>
        /// <param name="requestPairs">Array of ConnectorAssetPairs of the Automator.Connector.Asset's from which diagnostics are desired.</param>
        /// <param name="retrieveAIDiagnostics">Passed on to each connector with the diagnostic request.</param>
        public void RequestDiagnostics(ConnectorAssetPair[] requestPairs, bool retrieveAIDiagnostics)
        {
            foreach (string connectorGuid in requestPairs.Select(r => r.ConnectorGuid).Distinct())
            {
                this._connectorHelpers.First(helper => helper.Connector.Guid == connectorGuid).RequestDiagnostics(requestPairs.Where(r => r.ConnectorGuid == connectorGuid).Select(r => r.AssetGuid).ToArray(), retrieveAIDiagnostics);
            }
        }

        /// <summary>
        /// Checks whether or not an Automator.Connector.ConnectorDiagnostic has alreayd been cached for a given ConnectorAssetPair.
        /// </summary>
        /// <param name="requestPair">ConnectorAssetPair of an Automator.Connector.Asset whose Automator.Connector.ConnectorDiagnostic is to be retrieved.</param>
        /// <returns></returns>
        public bool HasCachedDiagnostic(ConnectorAssetPair requestPair)
        {
            return this._connectorHelpers.First(helper => helper.Connector.Guid == requestPair.ConnectorGuid).HasCachedDiagnostic(requestPair.AssetGuid);
        }

        /// <summary>
        /// Gets the cached already Automator.Connector.ConnectorDiagnostic for a given ConnectorAssetPair.
        /// </summary>
        /// <param name="requestPair">ConnectorAssetPair of an Automator.Connector.Asset whose Automator.Connector.ConnectorDiagnostic is to be retrieved.</param>
        /// <returns></returns>
        public ConnectorDiagnostic GetCachedDiagnostic(ConnectorAssetPair requestPair)
        {
            return this._connectorHelpers.First(helper => helper.Connector.Guid == requestPair.ConnectorGuid).GetCachedDiagnostic(requestPair.AssetGuid);
        }

        /// <summary>
        /// Requests that a specific Asset be loaded by the specified Connector.
        /// </summary>
        /// <param name="requestPair">ConnectorAssetPair of the Automator.Connector.Asset to be loaded.</param>
        public void RequestAssetLoad(ConnectorAssetPair requestPair)
        {
            this._connectorHelpers.First(helper => helper.Connector.Guid == requestPair.ConnectorGuid).RequestAssetLoad(requestPair.AssetGuid);
        }

        /// <summary>
        /// Requests that the specified Automator.Connector.Connector initiate an acquisition event.
        /// </summary>
        /// <param name="connectorGuid">GUID of the Automator.Connector.Connector to initiate an acquisition.</param>
        /// <param name="acquisitionRequest">AcquisitionRequest containing parameters for the desired acquisition.</param>
        public void RequestAcquisition(string connectorGuid, AcquisitionRequest acquisitionRequest, Pelnero.Patient patient)
        {
            this._connectorHelpers.First(helper => helper.Connector.Guid == connectorGuid).RequestAcquisition(acquisitionRequest, patient.ToConnectorPatient(connectorGuid, this.Logger));
        }

        /// <summary>
        /// Requests that the specified Automator.Connector.Connector initiate an integration event.
        /// </summary>
        /// <param name="connectorGuid">GUID of the Automator.Connector.Connector to initiate an integration.</param>
        public void RequestIntegration(string connectorGuid, Pelnero.Patient patient)
        {
            this._connectorHelpers.First(helper => helper.Connector.Guid == connectorGuid).RequestIntegration(patient.ToConnectorPatient(connectorGuid, this.Logger));
        }

    }
}
