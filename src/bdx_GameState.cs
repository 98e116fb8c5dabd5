/// <summary>
/// Round states of the table. Init, G_XIAZU and G_RESET are the client's own; the others are the
/// server's, sent in message 4_2 (bytes, all distinct).
/// </summary>
public static class bdx_GameState
{
    public const int Init = 0;
    // A round is running; bdx_CMhelper pays chips out only in this state.
    public const int G_XIAZU = 2;
    public const int G_RESET = 3;

    // From SEND_TARGET_CARD on, the round's tiles are on the table (the stand-in server: dealing
    // S_FAPAI, betting SEND_TARGET_CARD, closed SEND_CARD_BACK, revealed WAIT_TO_SUANFEN, scored
    // WAIT_TO_SHUIPAO).
    public const int SEND_TARGET_CARD = 10;
    public const int S_FAPAI = 11;
    public const int JIPAIQI = 12;
    public const int SEND_CARD_BACK = 13;
    public const int WAIT_TO_SUANFEN = 14;
    public const int RESET = 15;
    public const int WAIT_TO_SHUIPAO = 16;
}
