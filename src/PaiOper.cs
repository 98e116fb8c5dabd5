/// <summary>
/// An operation on a tile, as message 4_21 carries it (one byte). OPER_GUO passes and goes with
/// tile 0.
/// </summary>
public enum PaiOper : byte
{
    OPER_GUO = 0,
    OPER_CHI_L = 1,
    OPER_CHI_M = 2,
    OPER_CHI_R = 3,
    OPER_PENG = 4,
    OPER_MGANG = 5,
    OPER_BGANG = 6,
    OPER_AGANG = 7,
    OPER_PIZI = 8,
    OPER_LAIZIG = 9,
    OPER_BUHUA = 10,
    OPER_TING = 11,
    OPER_JIABEI = 12,
    OPER_HU = 13,
    OPER_LIANGDAO = 14
}
