/*
 * Multiplayer participant profile, built only inside its assembly, passing name, id and avatar URL
 * to PlayGamesUserProfile.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using System.Runtime.CompilerServices;

    public class Player : PlayGamesUserProfile
    {
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
