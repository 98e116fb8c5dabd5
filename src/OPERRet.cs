/// <summary>
/// One operation the local player may make now: the operation and its tile (for a chi, the
/// lowest tile of the run).
/// </summary>
public class OPERRet
{
    public PaiOper Oper;
    public byte Pai;

    public OPERRet(PaiOper oper, byte pai)
    {
        Oper = oper;
        Pai = pai;
    }
}
