/// <summary>
/// Lists four mob animation styles numbered 0 to 3. FromSides is the default.
/// </summary>
public enum MobAnimationType { FromSides, FlyBy, DefinedAnimation, Static}
