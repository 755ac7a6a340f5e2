/*
 * Voices of the dragon and Me; SoundManager plays voice[(int)index].
 */
namespace CommonValue
{
    public enum VoiceEffect
    {
        Dragon01_Crash,
        Dragon01_Crash_Die,
        Me01_Crash_Die,
        Me01_Damage01,
        Me01_Damage02,
        Me01_Damage03,
        Me01_Damage_Die,
        Me01_Damage_StrongAttack,
        Me01_Flying_Die
    }
}
