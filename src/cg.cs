/// <summary>
/// Login-state constants compared with MessageLogic.m_LoginState (the login message carries the value).
/// </summary>
public static class cg
{
    public static class loginState
    {
        /// <summary>Logged in and able to play (UIFrmAward checks it before asking for the user info).</summary>
        public const int PLAYING = 3;
    }
}
