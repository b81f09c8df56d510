/// <summary>
/// Native ad size choices; Small comes first, so it is the default.
/// </summary>
public enum NativeSize { Small, Medium, Large }
