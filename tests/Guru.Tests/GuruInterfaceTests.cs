using System;
using System.Runtime.InteropServices;
using Guru;
using Xunit;

public class GuruInterfaceTests
{
    [Fact]
    public void PatientAndImageMarshalAsNativeStructs()
    {
        var patient = new GuruInterface.MVPatientData { LastName = "Doe", Sex = "FX", ID = "42" };
        Assert.Equal(1322, Marshal.SizeOf(patient));
        Assert.Equal(1690, Marshal.SizeOf(typeof(GuruInterface.MVImageInfo)));
        var native = Marshal.AllocHGlobal(1322);
        Marshal.StructureToPtr(patient, native, false);
        Assert.Equal("F", Marshal.PtrToStringUni(native + 5 * 65 * 2));
        Assert.Equal("42", Marshal.PtrToStringUni(native + (5 * 65 + 2 + 9) * 2));
        Marshal.FreeHGlobal(native);
    }
}
