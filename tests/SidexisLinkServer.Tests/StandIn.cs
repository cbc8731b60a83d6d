using System;
using System.Drawing;
using System.IO;

namespace SidexisTests
{
    /// <summary>
    /// Runs the Sidexis stand-in on a data folder made here: two patients, three media of the first
    /// (one of a kind the bridge leaves out), their images and image numbers.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const string Patient = "11111111-2222-3333-4444-555555555555";
        public const string Media1 = "aaaaaaaa-0000-0000-0000-000000000001";
        public const string Media2 = "aaaaaaaa-0000-0000-0000-000000000002";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "SidexisStandIn" + Guid.NewGuid().ToString("N"));
        public readonly string ApiUrl;
        public readonly string MediaServiceUrl;
        private readonly SidexisStandIn.Server _server;

        public StandIn(int port)
        {
            ApiUrl = $"http://127.0.0.1:{port}/sirona/gbe/817bb19c-95cb-40f3-9501-b7baa1d35cc5";
            MediaServiceUrl = $"http://127.0.0.1:{port + 1}/sidexis";
            Directory.CreateDirectory(Path.Combine(Folder, "media"));
            Directory.CreateDirectory(Path.Combine(Folder, "images"));
            File.WriteAllText(Path.Combine(Folder, "patients.json"), $@"[{{""Id"":""{Patient}"",""CardId"":""C100"",""FirstName"":""Anna"",""LastName"":""Berg"",""Sex"":""Female""}},
                {{""Id"":""22222222-2222-3333-4444-555555555555"",""CardId"":""C200"",""FirstName"":""Bert"",""LastName"":""Bergmann"",""Sex"":""Male""}}]");
            string Media(string id, int hash, string date, string logicalName) =>
                $@"{{""Id"":""{id}"",""ContainerHash"":{hash},""Name"":""n{hash}"",""CreationTimeStamp"":""{date}"",""Descriptor"":{{""LogicalName"":""{logicalName}""}},""AnatomicRegions"":[""UpperJaw""],""Findings"":[],""PreviewImageUrl"":""{ApiUrl}/v3/patient/{Patient}/media/{id}/preview""}}";
            File.WriteAllText(Path.Combine(Folder, "media", Patient + ".json"), "[" + Media(Media1, 77, "2024-05-01T10:00:00", "XRay2D.Extraoral.Panorama.Full") + ","
                + Media(Media2, 88, "2024-06-01T10:00:00", "Image2D.ColorPhoto") + "," + Media("aaaaaaaa-0000-0000-0000-000000000003", 99, "2024-07-01T10:00:00", "Model3D.Scan") + "]");
            foreach (var name in new[] { $"{Patient}_{Media1}.preview", $"{Patient}_{Media2}.preview", $"{Patient}_{Media1}_77" })
            {
                using (var bitmap = new Bitmap(4, 4)) bitmap.Save(Path.Combine(Folder, "images", name + ".png"));
            }
            File.WriteAllText(Path.Combine(Folder, "imagenumbers.json"), $@"{{""{Media1}"":4711,""{Media2}"":4712}}");
            _server = new SidexisStandIn.Server(Folder);
            _server.Start(ApiUrl + "/", MediaServiceUrl + "/");
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
