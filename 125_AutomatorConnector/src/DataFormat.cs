namespace Automator.Connector
{
    // Indicates diagnostic data with different formats as PNGs are acquired (CPs only present on bitewings and bitewing viewsets, etc.)
    public enum DataFormat { None, Bitmap, Stl, Ply, Jpg, File, Unknown, Path, Png, StandardDicom, STL = Stl }
}
