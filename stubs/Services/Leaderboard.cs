// Stand-in for the online leaderboard service (sign-in and scores): there is no service. Reported
// scores and the request to show the board are printed.
using UnityEngine;

public class Leaderboard
{
    public static Leaderboard instance = new Leaderboard();

    // Best area in hundredths of a percent.
    public void reportArea(int area)
    {
        Debug.Log("[leaderboard stand-in] best area reported: " + area);
    }

    public void reportKill(int kills)
    {
        Debug.Log("[leaderboard stand-in] best kills reported: " + kills);
    }

    public void showLeaderboard()
    {
        Debug.Log("[leaderboard stand-in] leaderboard asked for; there is no online service");
    }
}
