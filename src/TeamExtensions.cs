/// <summary>
/// Extension methods that keep a player's team in the Photon custom property "team", stored as a
/// byte. GetTeam casts that byte back to PunTeams.Team and returns none when the key is absent.
/// SetTeam only logs a warning when the client is not connected and ready, then carries on anyway.
/// It writes the property only when the new team differs from the current one.
/// </summary>
internal static class TeamExtensions
{
    public static PunTeams.Team GetTeam(this PhotonPlayer player)
    {
        object obj;
        if (player.customProperties.TryGetValue("team", out obj))
        {
            return (PunTeams.Team)(byte)obj;
        }

        return PunTeams.Team.none;
    }

    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
    {
        if (!PhotonNetwork.connectedAndReady)
        {
            UnityEngine.Debug.LogWarning("JoinTeam was called in state: " + PhotonNetwork.connectionStateDetailed + ". Not connectedAndReady.");
        }

        PunTeams.Team currentTeam = player.GetTeam();
        if (currentTeam != team)
        {
            player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "team", (byte)team } });
        }
    }
}
