public sealed partial class TaskItemControl
{
    /// <summary>
    /// The states a task item can be in.
    /// </summary>
    public enum ItemState
    {
        Idle,
        Waiting,
        Preparing,
        Downloading,
        Completed,
        Disconnected
    }
}
