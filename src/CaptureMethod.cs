/// <summary>
/// Lists six capture options as synchronous and asynchronous pairs. AppCapture_Asynch is 0 and the
/// default.
/// </summary>
public enum CaptureMethod
{
    AppCapture_Asynch,
    AppCapture_Synch,
    ReadPixels_Asynch,
    ReadPixels_Synch,
    RenderToTex_Asynch,
    RenderToTex_Synch
}
