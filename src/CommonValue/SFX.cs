/*
 * Sound effects; SoundManager plays sfx[(int)index].
 */
namespace CommonValue
{
    public enum SFX
    {
        GemAppear,
        GemGet,
        IceBreak,
        Damage_Wind,
        Damage_CrashDie,
        Enemy_CommonDead,
        Enemy03_Attack,
        Enemy04_Attack,
        Enemy05_Attack,
        Me01_WeaponSlash01,
        Me01_WeaponSlash02,
        Me01_WeaponSlash03,
        Me01_SkillThunder01,
        Me01_SkillThunder02,
        Me01_SkillThunder03,
        Boss01_Bullet,
        Boss01_Breath,
        Boss01_FinalBreath,
        Boss01_FinalBullet,
        Stage01_Collapse
    }
}
