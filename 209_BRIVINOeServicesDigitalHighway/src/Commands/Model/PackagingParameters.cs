namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
  public class PackagingParameters
  {
    string output = string.Empty;

    public string Output
    {
      get { return output; }
      set { output = value; }
    }

    string input = string.Empty;

    public string Input
    {
      get { return input; }
      set { input = value; }
    }
  }
}
