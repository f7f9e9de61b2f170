/*
 * Reports the player's progress to four platform leaderboards and wraps sign-in and the
 * leaderboard screen. Each report method computes a score, compares it with the last successfully
 * reported value stored in PlayerPrefs under a key built from the board name and the user's uid,
 * and skips the call if it is unchanged or zero. The stored value is written only in the success
 * callback, so a failed report is retried on the next call. Sign-in, the leaderboard screen and
 * three of the reports act only on the iPhone player; reportScoreLv has no platform check.
 */
using UnityEngine;

public class GameCenterManager : MonoBehaviour {

	/// <summary>
	/// The callback runs at once if the user is already signed in, and otherwise only after a
	/// successful sign-in; a failed sign-in only logs.
	/// </summary>
	public static void localUserAuthenticate (System.Action callBack = null) {
		if(	Application.platform == RuntimePlatform.IPhonePlayer){
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate( (bool success) => {
					if(success){
						Debuger.Log( "success:" +  success );
						if(callBack!=null){
							callBack();
						}
					}else{
						Debuger.Log( "faild:" +  success );
					}
				});
			}else{
				if(callBack!=null){
					callBack();
				}
			}
		}
	}

	public static void ShowLeaderboard(){
		if(	Application.platform == RuntimePlatform.IPhonePlayer){
			// Does nothing while the user is not signed in, so localUserAuthenticate must succeed
			// first.
			if (Social.localUser.authenticated) {
				Social.ShowLeaderboardUI( );
			}
		}
	}

	/// <summary>
	/// 设置等级排行
	/// </summary>
	public static void reportScoreLv(){
		// The key includes the uid, so each account on a device keeps its own last reported score.
		string board = "lvRank" + DataPort.user.data.uid;
		string oldScore = PlayerPrefs.GetString (board, string.Empty);
		int score=0;
		User_pet pet = DataPort.pet.GetUserPetWithPid (1001);
		// The score is the sum of the levels of pets 1001, 1002 and 1003, with 1002 and 1003
		// skipped when absent; levels 10 and 5 with no 1003 give 15.
		score=pet.lv;
		pet = DataPort.pet.GetUserPetWithPid (1002);
		if (pet!=null) {
			score+=pet.lv;
		}
		pet = DataPort.pet.GetUserPetWithPid (1003);
		if (pet!=null) {
			score+=pet.lv;	
		}
		// Comparing strings means a stored "15" with a new score of 15 skips the report, and a
		// score of 0 is never sent.
		if (oldScore.Equals (score.ToString())||score==0) {
			return;
		}
		Debuger.Log(oldScore+","+score);
		Social.ReportScore (score, "lvRank", ( bool success)=>{
			if(success){
				Debuger.Log( "reportScoreLv success:" +  success );
				PlayerPrefs.SetString( board, score.ToString());
			}else{
				Debuger.Log( "reportScoreLv faild:" +  success );
			}
		} );
	}

	/// <summary>
	/// 设置卡片数量排行
	/// </summary>
	public static void reportScoreRelics(){
		if(	Application.platform == RuntimePlatform.IPhonePlayer){
			string board = "relicsRank" + DataPort.user.data.uid;
			string oldScore =PlayerPrefs.GetString( board, string.Empty);
			// The score is the total returned by getRelicsAllNum.
			int score= DataPort.relics.getRelicsAllNum ();
			if (oldScore.Equals (score.ToString ())||score==0) {
				return;
			}
			Social.ReportScore (score, "relicsRank", ( bool success)=>{
				if(success){
					Debuger.Log( "reportScoreRelics success:" +  success );
					PlayerPrefs.SetString( board, score.ToString());
				}else{
					Debuger.Log( "reportScoreRelics faild:" +  success );
				}
			} );
		}
	}


	/// <summary>
	/// 设置杀戮数量排行
	/// </summary>
	public static void reportScoreKill(){
		if(	Application.platform == RuntimePlatform.IPhonePlayer){
			string board = "killRank" + DataPort.user.data.uid;
			string oldScore =PlayerPrefs.GetString( board, string.Empty);
			// The score is the progress of the achievement at index 2.
			User_achieve achieve = DataPort.achieve.GetUserAchieveIndex(2);
			int score= achieve.progress;
			if (oldScore.Equals (score.ToString ())||score==0) {
				return;
			}
			Social.ReportScore (score, "killRank", ( bool success)=>{
				if(success){
					Debuger.Log( "reportScoreRelicsSkill success:" +  success );
					PlayerPrefs.SetString( board, score.ToString());
				}else{
					Debuger.Log( "reportScoreRelicsSkill faild:" +  success );
				}
			} );
		}
	}

	/// <summary>
	/// 设置屠龙数量排行
	/// </summary>
	public static void reportScoreKillDragon(){
		if(	Application.platform == RuntimePlatform.IPhonePlayer){
			string board = "killDragonRank" + DataPort.user.data.uid;
			string oldScore =PlayerPrefs.GetString( board, string.Empty);
			// The score is the user's killDragonNum value.
			int score= DataPort.user.data.killDragonNum;
			if (oldScore.Equals (score.ToString ())||score==0) {
				return;
			}
			Social.ReportScore (score, "killDragonRank", ( bool success)=>{
				if(success){
					Debuger.Log( "reportScoreRelicKillDragon success:" +  success );
					PlayerPrefs.SetString( board, score.ToString());
				}else{
					Debuger.Log( "reportScoreRelicKillDragon faild:" +  success );
				}
			} );
		}
	}

}
