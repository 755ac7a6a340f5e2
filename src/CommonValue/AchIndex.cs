/*
 * Achievements; AchTable's arrays and the stored "Ach000" keys are indexed by (int)AchIndex.
 */
namespace CommonValue
{
    public enum AchIndex
    {
        Clear_Stage01,
        Clear_Stage02,
        BreakAllParts_Boss01,
        BreakAllParts_Boss02,
        NoContinue_FinalBoss,
        Kill_500Enemy,
        Kill_2000Enemy,
        Kill_5Boss01,
        Kill_5Boss02,
        Kill_3Nest,
        Meet10Times_Boss01,
        Meet10Times_Boss02,
        Score_Stage01,
        Score_Stage02,
        Gem300_Stage01,
        Gem350_Stage02,
        Gem10000,
        Level03_DragonATT,
        Level07_DragonATT,
        Level03_DragonDEF,
        Level03_MeATT,
        Level07_MeATT,
        Level03_MeDEF,
        CatchMe3,
        RecoverIce3,
        Continue30,
        ItemBuy30
    }
}
