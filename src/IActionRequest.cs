/// <summary>
/// Work that SplashForm runs: nz starts it, agj is true while it runs, oa cancels it.
/// </summary>
public interface IActionRequest
{
    void nz();
    bool agj();
    void oa();
}
