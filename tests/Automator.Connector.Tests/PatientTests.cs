using System;
using Automator.Connector;
using Xunit;

public class PatientTests
{
	[Fact]
	public void AgeDropsOneUntilThisYearsBirthday()
	{
		DateTime today = DateTime.UtcNow.Date;
		Assert.Equal(30, new Patient { DateOfBirth = today.AddYears(-30) }.GetAge());
		Assert.Equal(29, new Patient { DateOfBirth = today.AddYears(-30).AddDays(1) }.GetAge());
	}
}
