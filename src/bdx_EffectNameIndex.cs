/// <summary>
/// Index of an effect prefab in bdx_EffectHelper.prfEffect; the table names none of them.
/// </summary>
public enum bdx_EffectNameIndex
{
}
