/// <summary>
/// Game settings: the server to connect to (this machine by default; the host may change it) and
/// the values the hall reads.
/// </summary>
public static class GameConfig
{
    public const int DefaultPort = 7100;

    public static string ServerHost = "127.0.0.1";
    public static int ServerPort = DefaultPort;

    /// <summary>The betting table ("bdx" scene).</summary>
    public static int GameID = 1;
    public static string GameName = "Dice Table";
    /// <summary>The mahjong table ("mj" scene).</summary>
    public static int Game2ID = 2;
    public static string Game2Name = "Mahjong";

    /// <summary>Games to play for the game-count prize.</summary>
    public static int Cost_PlayGame = 5;

    /// <summary>Sound bundle (read only in bundle mode, which nothing turns on).</summary>
    public static string SoundResPath = "file://sound.unity3d";
}
