/*
 * Coroutine wait that counts only the time spent in the game, restart and fallen states, so
 * pausing freezes it. Unity polls keepWaiting once per frame. Once the time has run out, the wait
 * ends on the next poll and stays ended. For example, Timer(3) with a 2 s pause in between takes
 * about 5 s of real time.
 */
using UnityEngine;

namespace V1.System
{
    public class Timer : CustomYieldInstruction
    {
        private float _time;
        private bool _result;

        public Timer(float time)
        {
            _time = time;
            _result = false;
        }

        override public bool keepWaiting
        {
            get
            {
                switch (GameInfo.GameState)
                {
                    case GameStateEnum.game:
                    case GameStateEnum.restart:
                    case GameStateEnum.fallen:
                        if (_time > 0)
                        {
                            _time -= Time.deltaTime;
                        }
                        else
                        {
                            _result = true;
                        }
                        break;
                    default:
                        break;
                }

                return !_result;
            }
            
        }
    }
}
