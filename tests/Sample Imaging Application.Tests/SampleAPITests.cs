using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sample_Imaging_Application;
using Xunit;

public class SampleAPITests
{
	static int Select(string externalId)
	{
		if (!SampleAPI.AddPatient(new SamplePatient { ExternalId = externalId, FirstName = "Ann", LastName = "Lee" }, out int id))
			id = SampleAPI.QueryPatient(externalId).InternalId;
		Assert.True(SampleAPI.SelectPatient(id));
		return id;
	}

	[Fact]
	public void PatientIsAddedOnceAndSelectedByInternalId()
	{
		int id = Select("T-1");
		Assert.False(SampleAPI.AddPatient(new SamplePatient { ExternalId = "T-1" }, out int again));
		Assert.Equal(-1, again);
		Assert.False(SampleAPI.SelectPatient(id + 100));
		SampleAPI.ClearPatient();
		Assert.Null(SampleAPI.QueryAssetIds());
	}

	[Fact]
	public void AssetsPreviewsAndDiagnosticsOfTheSamples()
	{
		Select("T-2");
		Assert.Contains("FMX_VIEWSET", SampleAPI.QueryAssetIds());
		Assert.Equal(new[] { "BITE_01", "BITE_02", "BITE_03", "BITE_04" }, SampleAPI.QueryAsset("BITE_VIEWSET").ViewsetAssetIds);
		Assert.Equal(4, SampleAPI.QueryPreview("BITE_VIEWSET").AssetRects.Length);
		Assert.Null(SampleAPI.QueryPreview("FMX_VIEWSET").AssetRects);
		Assert.Null(SampleAPI.QueryPreview("NO_SUCH"));
		Assert.NotNull(SampleAPI.QueryDiagnostic("PAN_01"));
		Assert.NotNull(SampleAPI.QueryDiagnosticData("MODEL_01"));
		Assert.Null(SampleAPI.QueryDiagnosticData("PAN_01"));
	}

	[Fact]
	public void AcquisitionIntegrationAndAssetLoadOpenTheirDialogs()
	{
		SampleAPI.ClearPatient();
		Assert.False(SampleAPI.RequestAcquisition("g", "BWX", "IntraoralXray", new[] { 3 }));
		Select("T-3");
		Assert.False(SampleAPI.LoadSampleAsset("NO_SUCH"));
		Assert.True(SampleAPI.LoadSampleAsset("BITE_VIEWSET"));
		Assert.True(SampleAPI.RequestAcquisition("g", "BWX", "IntraoralXray", new[] { 3 }));
		Assert.True(SampleAPI.RequestIntegration());
		Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
		Assert.Contains(forms, f => f is LoadAssetDialog && f.Text.StartsWith("Lee, Ann IntraoralXray"));
		Assert.Contains(forms, f => f is AcquisitionRequestDialog);
		Assert.Contains(forms, f => f is IntegrationRequestDialog);
		foreach (Form f in forms) f.Close();
	}

	[Fact]
	public void FourAcquiredImagesAreSignalledAsTheirViewset()
	{
		Select("T-4");
		string folder = Path.Combine(Path.GetDirectoryName(typeof(SampleAPI).Assembly.Location), "SampleAcquisition");
		Directory.CreateDirectory(folder);
		SampleAcquisition seen = null;
		System.EventHandler<SampleAcquisition> handler = (s, e) => seen = e;
		SampleAPI.AcquisitionOccurred += handler;
		try
		{
			for (int i = 1; i <= 4; i++)
				using (var bmp = new Bitmap(40, 30))
					bmp.Save(Path.Combine(folder, "bw" + i + ".png"));
			Assert.True(SampleAPI.RequestAcquisition("g", "BWX", "IntraoralXray", new[] { 3 }));
			Assert.NotNull(seen);
			Assert.Equal(4, SampleAPI.QueryAsset(seen.Guid).ViewsetAssetIds.Length);
		}
		finally
		{
			SampleAPI.AcquisitionOccurred -= handler;
			Directory.Delete(folder, true);
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
		}
	}
}
