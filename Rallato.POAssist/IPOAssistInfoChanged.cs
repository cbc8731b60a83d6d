namespace Rallato.POAssist
{
    /// <summary>A POAssist object that tells its watchers (the chart engines among them) when its information changed.</summary>
    public interface IPOAssistInfoChanged
    {
        event InfoChanged InfoChangedEvent;
    }
}
