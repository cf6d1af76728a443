using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Listener for invitation events from the Real-Time Multiplayer system.
    /// This is a convenient callback for the Unity project to call C# code as needed.
    ///
    /// The message "shouldAutoAccept" has no meaning on Android, and is a no-op on
    /// that platform.  On initial invitation, you should accept the invitation
    /// directly from the notification on Android, instead of relying on the callback
    /// to confirm acceptance.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
                                bool shouldAutoAccept);
}
