/// <summary>
/// Exposes one compile-time string constant through a static class, with no other state.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_blockbreaker = "LEADERBOARD_ID_PLACEHOLDER";
}
