/// <summary>
/// Six mission identifiers; Mission1 is the default zero value.
/// </summary>
public enum Mission {Mission1,Mission2,Mission3,Mission4,Mission5,Mission6}
