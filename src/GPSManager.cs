/*
 * Reports the player's progress through Unity's Social API: achievements are marked complete with
 * a progress of 100, and leaderboards receive integer scores. Every method is static and first
 * checks that the local user is authenticated, so a call made before sign-in sends nothing and is
 * not queued or retried. Several methods read shared static state instead of parameters: the
 * current difficulty in GameParametrs and the current level and stage in PreLoadSceneController.
 * Those values must describe the finished run when these methods are called. PrefManager supplies
 * stored scores and keeps a session counter that is updated even when nothing is reported.
 */
using UnityEngine;

/// <summary>
/// Holds no instance state; although it derives from MonoBehaviour, all members are static and can
/// be called without an instance in the scene.
/// </summary>
public class GPSManager : MonoBehaviour
{
    /// <summary>
    /// Marks the magazine max bonus achievement complete; each authenticated call sends the same
    /// report again.
    /// </summary>
    public static void MagazineMaxBonus()
    {
        // Skipping when unauthenticated means the report is dropped, not deferred. The empty
        // callback also discards the success flag, so a failed upload goes unnoticed here.
        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportProgress("ACHIEVEMENT_MAGAZINE_MAX_BONUS", 100, (success) => { });
    }

    /// <summary>
    /// Marks the unreal difficulty achievement complete under the same sign-in guard. Nothing here
    /// checks whether that difficulty was reached, so the caller decides when it applies.
    /// </summary>
    public static void UnlockUnrealLevelDifficulty()
    {
        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportProgress("ACHIEVEMENT_UNREAL_DIFFICULTY", 100, (success) => { });
    }

    /// <summary>
    /// Posts the given count as a leaderboard score. The int widens to the long that ReportScore
    /// takes, and the value is sent as-is with no check for zero or negative numbers.
    /// </summary>
    public static void ReportToAdWatchNumTable(int num)
    {
        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportScore(num, "LEADERBOARD_AD_WATCH_NUM", (success) => { });
    }

    /// <summary>
    /// Posts a day count to the reward leaderboard. Nothing is stored locally here, so an
    /// unauthenticated call loses that value.
    /// </summary>
    public static void ReportToRewardTable(int days)
    {
        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportScore(days, "LEADERBOARD_REWARD_DAYS", (success) => { });
    }

    /// <summary>
    /// Posts the amount passed in; nothing here accumulates it, so the caller must pass whatever
    /// total the board should show.
    /// </summary>
    public static void ReportToTotalMoneyTable(int money)
    {
        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportScore(money, "LEADERBOARD_TOTAL_MONEY", (success) => { });
    }

    /// <summary>
    /// Counts this session and posts the new total. Unlike the other methods, the counter lives in
    /// PrefManager and is updated before the sign-in check. Sessions are therefore still counted
    /// while offline, and the next authenticated call reports the full total.
    /// </summary>
    public static void ReportToVisitTable()
    {
        // Seeds the counter with 0 on first use so the read below has a value; on the very first
        // call the stored and reported count becomes 1.
        if (!PrefManager.HasPref(PrefManager.NumSessions))
            PrefManager.SetPref(PrefManager.NumSessions, 0);

        // Example: a stored count of 4 gives num 5, which is written back and then reported.
        int num = PrefManager.GetIntPref(PrefManager.NumSessions) + 1;

        // Writing before reporting keeps the local count right even when the report is skipped or
        // its upload fails.
        PrefManager.SetPref(PrefManager.NumSessions, num);

        if (UnityEngine.Social.localUser.authenticated)
            UnityEngine.Social.ReportScore(num, "LEADERBOARD_VISITS", (success) => { });
    }

    /// <summary>
    /// Marks one of three tower magazine achievements complete, chosen by id.
    /// </summary>
    public static void TowerMagazine(int id)
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Only ids 0, 1 and 2 are mapped; any other id, including negatives, falls through the
            // switch and reports nothing.
            switch (id)
            {
                case 0:
                    UnityEngine.Social.ReportProgress("ACHIEVEMENT_TOWER_MAGAZINE_0", 100, (success) => { });
                    break;
                case 1:
                    UnityEngine.Social.ReportProgress("ACHIEVEMENT_TOWER_MAGAZINE_1", 100, (success) => { });
                    break;
                case 2:
                    UnityEngine.Social.ReportProgress("ACHIEVEMENT_TOWER_MAGAZINE_2", 100, (success) => { });
                    break;
            }
        }
    }
    /// <summary>
    /// Expects GameParametrs.DIFFICULT and PreLoadSceneController's level and stage to describe the
    /// finished run. It reports the first-win achievement plus any matching difficulty and
    /// level-stage achievements, and achievements already unlocked are simply reported again.
    /// </summary>
    public static void UnlockAchivements()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Sent on every authenticated call, so it repeats each time this method runs.
            UnityEngine.Social.ReportProgress("ACHIEVEMENT_FIRST_WIN", 100, (success) => { });

            // These are separate ifs, but DIFFICULT holds one value, so at most one of the four
            // difficulty achievements is sent; a value outside -1 to 2 sends none.
            if (GameParametrs.DIFFICULT == -1)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_DIFFICULTY_M1", 100, (success) => { });
            }
            if (GameParametrs.DIFFICULT == 0)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_DIFFICULTY_0", 100, (success) => { });
            }
            if (GameParametrs.DIFFICULT == 1)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_DIFFICULTY_1", 100, (success) => { });
            }
            if (GameParametrs.DIFFICULT == 2)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_DIFFICULTY_2", 100, (success) => { });
            }

            // Level-stage achievements exist only for the pairs 0-1, 4-2 and 6-2; any other pair
            // adds nothing beyond the first-win and difficulty reports.
            if (PreLoadSceneController.idLevel == 0 && PreLoadSceneController.idStage == 1)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_LEVEL_0_STAGE_1", 100, (success) => { });
            }
            if (PreLoadSceneController.idLevel == 4 && PreLoadSceneController.idStage == 2)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_LEVEL_4_STAGE_2", 100, (success) => { });
            }
            if (PreLoadSceneController.idLevel == 6 && PreLoadSceneController.idStage == 2)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_LEVEL_6_STAGE_2", 100, (success) => { });
            }
            // This check overlaps the one above rather than replacing it. Finishing level 6 stage
            // 2 with DIFFICULT at -1 sends four reports: first win, the -1 difficulty, level 6
            // stage 2, and this combined achievement.
            if (PreLoadSceneController.idLevel == 6 && PreLoadSceneController.idStage == 2 && GameParametrs.DIFFICULT == -1)
            {
                UnityEngine.Social.ReportProgress("ACHIEVEMENT_LEVEL_6_STAGE_2_DIFFICULTY_M1", 100, (success) => { });
            }
        }
    }
	
	
	/// <summary>
	/// Marks the bonus button achievement complete; it has no condition beyond sign-in.
	/// </summary>
	public static void UnlockBonusBtnAchivements()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ReportProgress("ACHIEVEMENT_BONUS_BUTTON", 100, (success) => { });            
        }
    }

    /// <summary>
    /// Reads the stored score for the current level and stage from PrefManager and posts it to the
    /// leaderboard for that pair. The score is looked up only inside a matched case, so unmapped
    /// pairs cause no read at all.
    /// </summary>
    public static void ReportScores()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Mapped pairs: levels 0, 1 and 8 have stages 0 and 1, and levels 2 to 7 have stages
            // 0, 1 and 2. Any other level or stage falls through both switches and nothing is
            // reported.
            switch (PreLoadSceneController.idLevel)
            {
                case 0:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            // Each case passes the current level and stage to GetIntPref and names
                            // the board for that same pair, so the stored key and the target board
                            // match.
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_0_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_0_STAGE_1", (success) => { });
                            break;
                    }
                    break;

                case 1:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_1_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_1_STAGE_1", (success) => { });
                            break;
                    }
                    break;

                case 2:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_2_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_2_STAGE_1", (success) => { });
                            break;
                        case 2:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_2_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                case 3:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_3_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_3_STAGE_1", (success) => { });
                            break;
                        case 2:
                            // Example: with idLevel 3 and idStage 2, the score stored under (3, 2)
                            // is read and posted to the level 3 stage 2 board.
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_3_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                case 4:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_4_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_4_STAGE_1", (success) => { });
                            break;
                        case 2:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_4_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                case 5:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_5_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_5_STAGE_1", (success) => { });
                            break;
                        case 2:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_5_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                case 6:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_6_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_6_STAGE_1", (success) => { });
                            break;
                        case 2:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_6_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                case 7:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_7_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_7_STAGE_1", (success) => { });
                            break;
                        case 2:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_7_STAGE_2", (success) => { });
                            break;
                    }
                    break;

                // Level 8 stops at stage 1 like levels 0 and 1, so stage 2 here reports nothing.
                case 8:
                    switch (PreLoadSceneController.idStage)
                    {
                        case 0:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_8_STAGE_0", (success) => { });
                            break;
                        case 1:
                            UnityEngine.Social.ReportScore(PrefManager.GetIntPref(PrefManager.LevelStageScore, PreLoadSceneController.idLevel, PreLoadSceneController.idStage), "LEADERBOARD_LEVEL_8_STAGE_1", (success) => { });
                            break;
                    }
                    break;
            }
        }        
    }
}
