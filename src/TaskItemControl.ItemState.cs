public sealed partial class TaskItemControl
{
    public enum ItemState
    {
        Idle,
        Waiting,
        Preparing,
        Downloading,
        Completed,
        // ShowCompleted and RemoveClicked name the finished state Connected; MainForm names it Completed.
        Connected = Completed,
        Disconnected
    }
}
