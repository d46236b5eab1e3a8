/// <summary>
/// Gathers eight Google Play Games achievement identifiers and three leaderboard identifiers as
/// named string constants, so code can refer to each one by name instead of repeating the literal.
/// Because they are const, the compiler copies each value into every caller, so a changed value
/// reaches other assemblies only after those assemblies are rebuilt.
/// </summary>
public static class GPGSIds {
            public const string achievement_richie_rich = "ACHIEVEMENT_RICHIE_RICH_ID_PLACEHOLDER";
            public const string leaderboard_total_money = "LEADERBOARD_TOTAL_MONEY_ID_PLACEHOLDER";
            public const string achievement_love_your_car = "ACHIEVEMENT_LOVE_YOUR_CAR_ID_PLACEHOLDER";
            public const string achievement_work_on_it = "ACHIEVEMENT_WORK_ON_IT_ID_PLACEHOLDER";
            public const string achievement_richest_man_in_the_world = "ACHIEVEMENT_RICHEST_MAN_IN_THE_WORLD_ID_PLACEHOLDER";
            public const string achievement_poke_it = "ACHIEVEMENT_POKE_IT_ID_PLACEHOLDER";
            public const string leaderboard_total_research_points = "LEADERBOARD_TOTAL_RESEARCH_POINTS_ID_PLACEHOLDER";
            public const string achievement_millionaire = "ACHIEVEMENT_MILLIONAIRE_ID_PLACEHOLDER";
            public const string achievement_trillionaire = "ACHIEVEMENT_TRILLIONAIRE_ID_PLACEHOLDER";
            public const string achievement_billionaire = "ACHIEVEMENT_BILLIONAIRE_ID_PLACEHOLDER";
            public const string leaderboard_lap_records = "LEADERBOARD_LAP_RECORDS_ID_PLACEHOLDER";
}
