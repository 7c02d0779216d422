using System;
using System.Threading;

/// <summary>
/// Loads an item's details off the UI thread. A page that the parser cannot read ends the work.
/// </summary>
public class ActionRequest : IActionRequest
{
    protected ThreadStart work;
    private Thread worker;

    protected ActionRequest()
    {
    }

    public ActionRequest(SourceBase source, VideoItem item)
    {
        work = delegate { source.LoadDetails(item); };
    }

    public void Start()
    {
        worker = new Thread(Run);
        worker.IsBackground = true;
        worker.Start();
    }

    public bool IsRunning()
    {
        return worker.IsAlive;
    }

    public void Cancel()
    {
        worker.Abort();
    }

    private void Run()
    {
        try
        {
            work();
        }
        catch (Exception)
        {
        }
    }
}
