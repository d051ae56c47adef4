// The start's launch: what the game does once it has started — the registration, daily and premium
// bonuses, and the referrer reported to the lobby server. `--lobby URL` points the game at a lobby
// server, never at the host the code names; `--lobby local`, or a referrer with no --lobby, runs the
// lobby stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Threading;

public static partial class SceneBuilder
{
    static string referrer;
    static LobbyServer lobby;

    /// <summary>Takes --lobby URL|local and --referrer UID out of the start's args.</summary>
    public static string[] LaunchOptions(string[] args)
    {
        List<string> rest = new List<string>();
        string lobbyUrl = null;
        referrer = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--lobby" && i + 1 < args.Length)
                lobbyUrl = args[++i];
            else if (args[i] == "--referrer" && i + 1 < args.Length)
                referrer = args[++i];
            else
                rest.Add(args[i]);
        }
        if (lobbyUrl == "local" || (lobbyUrl == null && referrer != null))
        {
            lobby = new LobbyServer();
            lobbyUrl = lobby.Start(0);
        }
        if (lobbyUrl != null)
            ServerSetup.LobbyServerAddress = lobbyUrl;
        return rest.ToArray();
    }

    /// <summary>Grants the bonuses that are due, prints them and reports the referrer.</summary>
    public static void Launch()
    {
        BonusSetup.GrantRegistrationBonusIfAvailable();
        BonusSetup.GrantChainedBonusIfAvailable();
        if (Wealth.IsPremiumAccount())
            BonusSetup.ProcessAndGetPremiumBonuses(); // a bonus granted prints itself
        Console.WriteLine("Rubies: " + Wealth.Get(WealthType.RUBIES));
        if (referrer == null)
            return;
        ReferralRequest.ReportRefererRequest(referrer);
        // The report is sent before play begins, and has arrived or failed before the start goes on or exits.
        while (WWWRequest.Pending > 0)
            Thread.Sleep(20);
    }
}
