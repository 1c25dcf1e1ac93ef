/// <summary>
/// Lists three finger animation styles numbered 0 to 2. Tap is 0 and the default.
/// </summary>
public enum FingerAnimation { Tap, SlideInFromBelow, FadeIn}
