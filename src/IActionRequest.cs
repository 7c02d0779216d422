/// <summary>
/// Work that SplashForm runs: Start starts it, IsRunning is true while it runs, Cancel cancels it.
/// </summary>
public interface IActionRequest
{
    void Start();
    bool IsRunning();
    void Cancel();
}
