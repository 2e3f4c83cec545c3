/// <summary>
/// Constant identifiers for five achievements and one leaderboard, collected in one static class so
/// callers reference names instead of literals.
/// </summary>
public static class GPGSIds {
    public const string achievement_5 = "ACHIEVEMENT_5_ID";
    public const string leaderboard_expert_missile_launcher_drivers = "LEADERBOARD_ID";
    public const string achievement_1 = "ACHIEVEMENT_1_ID";
    public const string achievement_2 = "ACHIEVEMENT_2_ID";
    public const string achievement_3 = "ACHIEVEMENT_3_ID";
    public const string achievement_4 = "ACHIEVEMENT_4_ID";
}
