/// <summary>
/// Target android store
/// </summary>
public enum AndroidStore
{
    /// <summary>
    /// Google is 0, so it is the default for an unset field.
    /// </summary>
    Google,
    Amazon
}
