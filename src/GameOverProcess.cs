/*
 * Waits three seconds, then calls GameUtils.LevelCover to report and leave the level.
 */
using UnityEngine;
using PathologicalGames;

public class GameOverProcess : MonoBehaviour 
{
  private void game_over()
  {
    Debuger.Log("-- Game Over Delay -- ");
    DelayRun.GameOverDelay(3.0f, () => {
      GameUtils.LevelCover();
    });
  }
}
