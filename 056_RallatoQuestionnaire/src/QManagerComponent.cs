using System.ComponentModel;

namespace Rallato.Questionnaire
{
    /// <summary>The manager form's component container entry; the form keeps one and calls nothing on it.</summary>
    public class QManagerComponent : Component
    {
    }
}
