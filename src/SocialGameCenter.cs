/*
 * Connects to Unity's Social API. On Start it authenticates the local user and loads achievements,
 * and the static helpers then report, show and read scores for the boards named in leaderboardID.
 * After a successful authentication, each board's scores are loaded and logged. ReportScore and
 * LoadScores take an index into leaderboardID, so that index must be 0 or 1.
 */
using UnityEngine;

public class SocialGameCenter : MonoBehaviour
{
	static System.Action<bool> cbAuthentication;
	static System.Action<bool> cbLoadingScore;



	public static string[] leaderboardID =new string[] { "Ranking_NormalHighScore",
											 "Ranking_EndlessHighScore",
										     };

	void Start()
	{
		Social.localUser.Authenticate(ProcessAuthentication);
		Social.LoadAchievements(ProcessLoadedAchievements);
	}

	private static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			//ランキング用
			UnityEngine.SocialPlatforms.ILeaderboard[] _leaderboard = new UnityEngine.SocialPlatforms.ILeaderboard[leaderboardID.Length];
			for (int Index =0;Index < leaderboardID.Length; Index++)
			{
				_leaderboard[Index] = UnityEngine.Social.CreateLeaderboard();
				_leaderboard[Index].id = leaderboardID[Index];
				// Declared inside the loop so that each LoadScores callback reads its own board
				// rather than a shared loop variable.
				UnityEngine.SocialPlatforms.ILeaderboard board = _leaderboard[Index];
				board.LoadScores(result => {
					foreach (UnityEngine.SocialPlatforms.IScore score in board.scores)
					{
						Debug.Log(score);
					}
				});
			}
		}
		else
		{
			Debug.Log("認証失敗");
		}

	}

	void ProcessLoadedAchievements(UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		// An empty list is only logged, and the progress report below is sent either way.
		if (achievements.Length == 0)
			Debug.Log("エラー：Achievementsは見つかりませんでした。");

		// 登録されている実績「Achievement01」の達成報告を送信する。
		// 第２引数：達成度。ロックを解除する場合は「100」とする。
		Social.ReportProgress("Achievement01", 100, result =>
		{
		});
	}

	public static void ShowLeaderboardUI()
	{
	  Social.ShowLeaderboardUI();
	}

	public static void ReportScore(int IndexID,long score)
	{
		Debug.Log("スコア " + score + " を次の Leaderboard に報告します。" + leaderboardID[IndexID]);
		// The callback only logs whether the report succeeded.
		Social.ReportScore(score, leaderboardID[IndexID], (bool success) =>
		{
			Debug.Log(success ? "PUSH Score OK" : "PUSH Score NG");
		});
	}

	public static long LoadScores(int IndexID = 0)
	{
		// Stays 0 unless the callback sets it, and when several scores match, the last one wins.
		long mLoadScore = 0;
		Social.LoadScores(leaderboardID[IndexID], scores =>
		{
			if (scores.Length> 0) {
				Debug.Log("保有: " + scores.Length + " 個のスコア");
				string scoresInfo = "Leaderboard:\n";
				foreach (UnityEngine.SocialPlatforms.IScore score in scores)
				{
					scoresInfo += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
					if (leaderboardID[IndexID] == score.leaderboardID) {
						mLoadScore = score.value;
					}
				}
					Debug.Log(scoresInfo);
			} else {
				Debug.Log("Dont Score Load");
			}
		});
		return mLoadScore;
	}
}
