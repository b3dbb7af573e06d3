/*
 * Static game state shared across scenes: the current state, lives, score, high score, and the
 * level list with its current index. ResetToDefault starts a new run and reloads the high score
 * from PlayerPrefs. AddScore saves a new high score as soon as it is beaten.
 */
using UnityEngine;

namespace V1.System
{
    public class GameInfo : MonoBehaviour
    {
        public static GameStateEnum GameState = GameStateEnum.none;
        public static int PlayerLife = 5;
        public static int Score = 0;
        public static int HiScore = 0;

        public const int MapCount = 3;
        public static int MapIndex = 0;
        /// <summary>
        /// Each entry holds a scene file and a display name, and is filled by ResetToDefault. Reads
        /// by MapIndex need that index to be below MapCount.
        /// </summary>
        public static MapInfo[] MapInfoArray = new MapInfo[MapCount];

        public static void ResetToDefault()
        {
            GameState = GameStateEnum.none;
            PlayerLife = 5;
            Score = 0;
            MapIndex = 0;
            // PlayerPrefs.GetInt returns 0 when no score has been saved yet.
            HiScore = PlayerPrefs.GetInt("Score");

            MapInfoArray[0].file = "Level_1_1";
            MapInfoArray[0].name = "Уровень 1";

            MapInfoArray[1].file = "Level_1_2";
            MapInfoArray[1].name = "Уровень 2";

            MapInfoArray[2].file = "Level_2_2";
            MapInfoArray[2].name = "Уровень 3";

        }


        public static void AddScore(int score)
        {
            Score += score;

            if(Score > HiScore)
            {
                HiScore = Score;
                PlayerPrefs.SetInt("Score", HiScore);
            }
        }
    }
}
