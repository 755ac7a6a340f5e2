/*
 * The platform's id and the target of each achievement, indexed by (int)AchIndex. A target of
 * 0 is an achievement checked without a count: it completes when it is checked.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace CommonValue
{
    public static class AchTable
    {
        public static string[] achIDs =
        {
            "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_1",
            "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_2",
            "YOUR_ACHIEVEMENT_ID_BREAK_ALL_PARTS_BOSS_1",
            "YOUR_ACHIEVEMENT_ID_BREAK_ALL_PARTS_BOSS_2",
            "YOUR_ACHIEVEMENT_ID_NO_CONTINUE_FINAL_BOSS",
            "YOUR_ACHIEVEMENT_ID_KILL_500_ENEMY",
            "YOUR_ACHIEVEMENT_ID_KILL_2000_ENEMY",
            "YOUR_ACHIEVEMENT_ID_KILL_5_BOSS_1",
            "YOUR_ACHIEVEMENT_ID_KILL_5_BOSS_2",
            "YOUR_ACHIEVEMENT_ID_KILL_3_NEST",
            "YOUR_ACHIEVEMENT_ID_MEET_10_TIMES_BOSS_1",
            "YOUR_ACHIEVEMENT_ID_MEET_10_TIMES_BOSS_2",
            "YOUR_ACHIEVEMENT_ID_SCORE_STAGE_1",
            "YOUR_ACHIEVEMENT_ID_SCORE_STAGE_2",
            "YOUR_ACHIEVEMENT_ID_GEM_300_STAGE_1",
            "YOUR_ACHIEVEMENT_ID_GEM_350_STAGE_2",
            "YOUR_ACHIEVEMENT_ID_GEM_10000",
            "YOUR_ACHIEVEMENT_ID_LEVEL_3_DRAGON_ATT",
            "YOUR_ACHIEVEMENT_ID_LEVEL_7_DRAGON_ATT",
            "YOUR_ACHIEVEMENT_ID_LEVEL_3_DRAGON_DEF",
            "YOUR_ACHIEVEMENT_ID_LEVEL_3_ME_ATT",
            "YOUR_ACHIEVEMENT_ID_LEVEL_7_ME_ATT",
            "YOUR_ACHIEVEMENT_ID_LEVEL_3_ME_DEF",
            "YOUR_ACHIEVEMENT_ID_CATCH_ME_3",
            "YOUR_ACHIEVEMENT_ID_RECOVER_ICE_3",
            "YOUR_ACHIEVEMENT_ID_CONTINUE_30",
            "YOUR_ACHIEVEMENT_ID_ITEM_BUY_30"
        };

        public static ObscuredInt[] needNumber =
        {
            0,
            0,
            0,
            0,
            0,
            500,
            2000,
            5,
            5,
            3,
            10,
            10,
            100000,
            100000,
            300,
            350,
            10000,
            3,
            7,
            3,
            3,
            7,
            3,
            3,
            3,
            30,
            30
        };
    }
}
