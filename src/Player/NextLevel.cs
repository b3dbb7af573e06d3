/*
 * Level exit trigger. When the player enters it, the state switches to nextLevel and the level
 * index advances. After 5 seconds either the next level's intro screen or the win screen loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace V1.Player
{
    using V1.System;

    public class NextLevel : MonoBehaviour
    {
        private const float NL_WAIT_TIME = 5;

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Player") == true)
            {
                GameInfo.GameState = GameStateEnum.nextLevel;
                GameInfo.MapIndex++;
                StartCoroutine("Timer_NextLevel");
            }
        }

        IEnumerator Timer_NextLevel()
        {
            // The wait uses real time because Timer does not count in nextLevel. Once MapIndex
            // reaches 3 it equals MapCount, and the win screen is chosen.
            yield return new WaitForSeconds(NL_WAIT_TIME);

            if (GameInfo.MapIndex < GameInfo.MapCount)
            {
                SceneManager.LoadScene("LevelInfo");
            }
            else
            {
                SceneManager.LoadScene("GameWin");
            }
        }
    }
}
