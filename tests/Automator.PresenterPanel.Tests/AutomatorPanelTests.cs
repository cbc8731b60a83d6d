using System;
using System.Windows.Forms;
using Automator.PresenterPanel;
using Xunit;

public class AutomatorPanelTests
{
	// Job: select a patient and hand images to the presentation. No connector passes the
	// signature and licence checks here, so the panel has no images to hand on.
	[Fact]
	public void UnlicensedPanelHandsNoImagesToThePresenter()
	{
		using (var form = new Form())
		using (var panel = new AutomatorPanel())
		{
			int handed = 0;
			panel.AddImagesToPresenter += (s, images) => handed += images.Length;
			form.Controls.Add(panel);
			form.Show();
			panel.SelectPatient(new AutomatorPatient { PatGuid = Guid.NewGuid().ToString(), FirstName = "Ann", LastName = "Lee", Gender = AutomatorPatient.Genders.Female });
			panel.RequestImagesForTeeth("3-5,A");
			panel.RequestMostRecentImages();
			panel.ClearPatient();
			Assert.Equal(0, handed);
		}
	}
}
