/*
 * Holds a fixed table of string identifiers, grouped by name prefix into leaderboard_ and
 * achievement_ entries, for other PlayService code to pass wherever one of those identifiers is
 * needed. There are no methods or shared state, so callers read the fields directly and no call
 * order applies. Each value is a compile-time constant, so C# copies the literal into the reading
 * code when that code is built.
 */
namespace PlayService
{
    
    /// <summary>
    /// Being static, the class cannot be instantiated, and members are reached as Constant.name.
    /// Because the fields are const rather than static readonly, a changed value reaches another
    /// assembly only after that assembly is rebuilt.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The numbered leaderboard entries pair a leaderboard number with a stage. Numbers 1, 2
        /// and 9 have only stages 1 and 2, while 3 through 8 have stages 1 to 3, so a caller
        /// picking a field by number and stage has no stage_3 for those three.
        /// </summary>
        public const string leaderboard_leaderboard_2_stage_1 = "PLACEHOLDER_LEADERBOARD_2_STAGE_1_ID";
        public const string leaderboard_leaderboard_2_stage_2 = "PLACEHOLDER_LEADERBOARD_2_STAGE_2_ID";
        public const string leaderboard_leaderboard_1_stage_1 = "PLACEHOLDER_LEADERBOARD_1_STAGE_1_ID";
        public const string leaderboard_leaderboard_1_stage_2 = "PLACEHOLDER_LEADERBOARD_1_STAGE_2_ID";
        /// <summary>
        /// This entry has no number or stage suffix, although it sits among the numbered ones.
        /// </summary>
        public const string leaderboard_game_sessions = "PLACEHOLDER_LEADERBOARD_GAME_SESSIONS_ID";
        public const string leaderboard_leaderboard_3_stage_1 = "PLACEHOLDER_LEADERBOARD_3_STAGE_1_ID";
        public const string leaderboard_leaderboard_3_stage_2 = "PLACEHOLDER_LEADERBOARD_3_STAGE_2_ID";
        public const string leaderboard_leaderboard_3_stage_3 = "PLACEHOLDER_LEADERBOARD_3_STAGE_3_ID";
        public const string leaderboard_leaderboard_4_stage_1 = "PLACEHOLDER_LEADERBOARD_4_STAGE_1_ID";
        public const string leaderboard_leaderboard_4_stage_2 = "PLACEHOLDER_LEADERBOARD_4_STAGE_2_ID";
        public const string leaderboard_leaderboard_4_stage_3 = "PLACEHOLDER_LEADERBOARD_4_STAGE_3_ID";
        public const string leaderboard_leaderboard_5_stage_1 = "PLACEHOLDER_LEADERBOARD_5_STAGE_1_ID";
        public const string leaderboard_leaderboard_5_stage_2 = "PLACEHOLDER_LEADERBOARD_5_STAGE_2_ID";
        public const string leaderboard_leaderboard_5_stage_3 = "PLACEHOLDER_LEADERBOARD_5_STAGE_3_ID";
        public const string leaderboard_leaderboard_6_stage_1 = "PLACEHOLDER_LEADERBOARD_6_STAGE_1_ID";
        public const string leaderboard_leaderboard_6_stage_2 = "PLACEHOLDER_LEADERBOARD_6_STAGE_2_ID";
        public const string leaderboard_leaderboard_6_stage_3 = "PLACEHOLDER_LEADERBOARD_6_STAGE_3_ID";
        public const string leaderboard_leaderboard_7_stage_1 = "PLACEHOLDER_LEADERBOARD_7_STAGE_1_ID";
        public const string leaderboard_leaderboard_7_stage_2 = "PLACEHOLDER_LEADERBOARD_7_STAGE_2_ID";
        public const string leaderboard_leaderboard_7_stage_3 = "PLACEHOLDER_LEADERBOARD_7_STAGE_3_ID";
        public const string leaderboard_leaderboard_8_stage_1 = "PLACEHOLDER_LEADERBOARD_8_STAGE_1_ID";
        public const string leaderboard_leaderboard_8_stage_2 = "PLACEHOLDER_LEADERBOARD_8_STAGE_2_ID";
        public const string leaderboard_leaderboard_8_stage_3 = "PLACEHOLDER_LEADERBOARD_8_STAGE_3_ID";
        public const string leaderboard_leaderboard_9_stage_1 = "PLACEHOLDER_LEADERBOARD_9_STAGE_1_ID";
        public const string leaderboard_leaderboard_9_stage_2 = "PLACEHOLDER_LEADERBOARD_9_STAGE_2_ID";
        /// <summary>
        /// The last three leaderboard entries likewise stand alone, with no number or stage suffix.
        /// </summary>
        public const string leaderboard_ad_watch_number = "PLACEHOLDER_LEADERBOARD_AD_WATCH_NUMBER_ID";
        public const string leaderboard_total_money = "PLACEHOLDER_LEADERBOARD_TOTAL_MONEY_ID";
        public const string leaderboard_days_reward = "PLACEHOLDER_LEADERBOARD_DAYS_REWARD_ID";
        /// <summary>
        /// Achievement entries are in no numeric or difficulty order, and the tower-level unlocks
        /// run sixth, fifth, fourth, so pick them by name rather than by position.
        /// </summary>
        public const string achievement_unlock_the_sixth_level_of_the_tower = "PLACEHOLDER_ACHIEVEMENT_UNLOCK_SIXTH_LEVEL_ID";
        public const string achievement_unlock_the_fifth_level_of_the_tower = "PLACEHOLDER_ACHIEVEMENT_UNLOCK_FIFTH_LEVEL_ID";
        public const string achievement_unlock_the_fourth_level_of_the_tower = "PLACEHOLDER_ACHIEVEMENT_UNLOCK_FOURTH_LEVEL_ID";
        public const string achievement_the_maximum_bonus = "PLACEHOLDER_ACHIEVEMENT_MAXIMUM_BONUS_ID";
        public const string achievement_completed_five_levels = "PLACEHOLDER_ACHIEVEMENT_COMPLETED_FIVE_LEVELS_ID";
        public const string achievement_passed_on_a_unreal_level_of_difficulty = "PLACEHOLDER_ACHIEVEMENT_PASSED_UNREAL_ID";
        public const string achievement_passed_on_a_standart_level_of_difficulty = "PLACEHOLDER_ACHIEVEMENT_PASSED_STANDART_ID";
        public const string achievement_passed_on_a_high_level_of_difficulty = "PLACEHOLDER_ACHIEVEMENT_PASSED_HIGH_ID";
        public const string achievement_the_first_level_is_completed = "PLACEHOLDER_ACHIEVEMENT_FIRST_LEVEL_COMPLETED_ID";
        public const string achievement_the_first_stage_is_completed = "PLACEHOLDER_ACHIEVEMENT_FIRST_STAGE_COMPLETED_ID";
        public const string achievement_the_seventh_level_is_passed = "PLACEHOLDER_ACHIEVEMENT_SEVENTH_LEVEL_PASSED_ID";
        public const string achievement_unlock_unreal_level_of_difficult = "PLACEHOLDER_ACHIEVEMENT_UNLOCK_UNREAL_ID";
        public const string achievement_maestro = "PLACEHOLDER_ACHIEVEMENT_MAESTRO_ID";
        public const string achievement_passed_on_a_easy_level_of_difficulty = "PLACEHOLDER_ACHIEVEMENT_PASSED_EASY_ID";
        /// <summary>
        /// This is the last field, and nothing in the class lists or counts its members, so a new
        /// entry needs no other change here.
        /// </summary>
        public const string achievement_using_bonuses = "PLACEHOLDER_ACHIEVEMENT_USING_BONUSES_ID";
    }
}
