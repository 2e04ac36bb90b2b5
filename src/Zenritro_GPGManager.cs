/*
 * Reports a score to the leaderboard_total_coins board through Social and logs whether the report
 * succeeded.
 */
using UnityEngine;

public class Zenritro_GPGManager : MonoBehaviour
{
    public static string leaderBoardID = "leaderboard_total_coins";

    public static void submitScoreToLeaderBoard(int score)
    {
        Social.ReportScore(score, leaderBoardID, (bool success) =>
        {
            Debug.Log("submitScoreToLeaderBoard score=" + score + " success=" + success);
        });
    }
}
