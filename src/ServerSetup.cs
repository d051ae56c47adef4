/*
 * Static lobby server settings: protocol version, base address and an empty server-list URL.
 */
using UnityEngine;

public static class ServerSetup {
    internal static string LobbyVersion = "1";

    internal static string LobbyServerAddress = "http://lobby.example:8080/cop/rest/";

    public static readonly string LobbyServersUrl = string.Empty;
}
