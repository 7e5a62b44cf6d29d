using Microsoft.Practices.Prism.Events;

namespace ProgressBar.Events
{
    /// <summary>Replaces the progress dialog's status line (published by the work being shown).</summary>
    public class ChangeProgressMessageEvent : CompositePresentationEvent<string> { }

    /// <summary>Advances the progress dialog by the given number of steps.</summary>
    public class IncrementProgressEvent : CompositePresentationEvent<int> { }

    /// <summary>Sets the progress dialog's second line (e.g. the name of the running test).</summary>
    public class AdditionalInfoChangedEvent : CompositePresentationEvent<string> { }

    /// <summary>The work has ended (finished or cancelled); the progress dialog closes.</summary>
    public class ProgressCompletedEvent : CompositePresentationEvent<int> { }
}
