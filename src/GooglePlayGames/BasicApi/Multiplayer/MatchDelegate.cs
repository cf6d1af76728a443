namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// This is a convenient callback for the Unity project to call C# code as needed.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
