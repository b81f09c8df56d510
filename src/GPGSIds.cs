/// <summary>
/// Holds the achievement identifiers as fifteen public string constants, so game code can refer to
/// each achievement by a readable field name instead of repeating its identifier text. Because they
/// are const, each value is copied into the using code at compile time, so any assembly that
/// references them must be rebuilt after a value changes. The class is static and keeps no state.
/// </summary>
public static class GPGSIds
{
    public const string achievement_plowing_twice = "YOUR_ACHIEVEMENT_ID_PLOWING_TWICE";
    public const string achievement_grow_sugarcane = "YOUR_ACHIEVEMENT_ID_GROW_SUGARCANE";
    public const string achievement_eat_crops = "YOUR_ACHIEVEMENT_ID_EAT_CROPS";
    public const string achievement_play_game = "YOUR_ACHIEVEMENT_ID_PLAY_GAME";
    public const string achievement_watch_video = "YOUR_ACHIEVEMENT_ID_WATCH_VIDEO";
    public const string achievement_fast_done = "YOUR_ACHIEVEMENT_ID_FAST_DONE";
    public const string achievement_complete_training = "YOUR_ACHIEVEMENT_ID_COMPLETE_TRAINING";
    public const string achievement_village_2 = "YOUR_ACHIEVEMENT_ID_VILLAGE_2";
    public const string achievement_quick_harvester = "YOUR_ACHIEVEMENT_ID_QUICK_HARVESTER";
    public const string achievement_eat_carrot = "YOUR_ACHIEVEMENT_ID_EAT_CARROT";
    public const string achievement_game_over_5_times = "YOUR_ACHIEVEMENT_ID_GAME_OVER_5_TIMES";
    public const string achievement_9_minutes = "YOUR_ACHIEVEMENT_ID_9_MINUTES";
    public const string achievement_village_1 = "YOUR_ACHIEVEMENT_ID_VILLAGE_1";
    public const string achievement_15_minutes = "YOUR_ACHIEVEMENT_ID_15_MINUTES";
    public const string achievement_continue_1_time = "YOUR_ACHIEVEMENT_ID_CONTINUE_1_TIME";
}
