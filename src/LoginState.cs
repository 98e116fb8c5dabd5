/// <summary>
/// Login state as the mahjong table reads MessageLogic.m_LoginState; Manual equals cg.loginState.PLAYING.
/// </summary>
public enum LoginState
{
    Manual = 3
}
