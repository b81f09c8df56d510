/// <summary>
/// Six mission tags named like Mission, but a separate type.
/// </summary>
public enum MissionTag  {Mission1,Mission2,Mission3,Mission4,Mission5,Mission6}
