/*
 * Static statistics settings: an enable switch, a level, the sending method, an IP to ignore and
 * remote logging endpoints.
 */
using UnityEngine;


public static class StatisticsSetup {
	public static bool statisticEnabled = true;
	public static int levelOfStatistic = 1;
	public static StatisticsKind statisticsKind = StatisticsKind.PHP;
    public static string ignoreIp = "x";

	public static string splunkDomain = "logger.example";
	public static int splunkPort = 8044;
    public static string PhpUrl = "http://logs.example/";
}
