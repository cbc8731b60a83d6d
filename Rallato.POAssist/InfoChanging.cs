using System.ComponentModel;

namespace Rallato.POAssist
{
    /// <summary>Told before a POAssist object's information changes; a listener may cancel the change.</summary>
    public partial class POAssistCancelEventArgs : CancelEventArgs
    {
        public POAssistCancelEventArgs(object changingObject)
        {
            ChangingObject = changingObject;
        }

        /// <summary>The object whose information is about to change.</summary>
        public object ChangingObject { get; private set; }
    }

    /// <summary>Raised by a POAssist object (the sender) before its information changes.</summary>
    public delegate void InfoChanging(object changingObject, POAssistCancelEventArgs e);

    /// <summary>A POAssist object that tells its watchers before its information changes.</summary>
    public interface IPOAssistInfoChanging
    {
        event InfoChanging InfoChangingEvent;
    }
}
