/*
 * Moves this object smoothly toward the player on the chosen axes. It moves only while the game,
 * restart or fallen state is active, so it holds still during pause and other states.
 */
using UnityEngine;

namespace V1.Player
{
    public class CameraFollow : MonoBehaviour
    {
        private const float CF_SPEED = 5;

        public Transform Player;
        public bool FollowX = true;
        public bool FollowY;

        /// <summary>
        /// Axes that are not followed stay at 0, z included, because this whole vector is written
        /// to the position each frame.
        /// </summary>
        Vector3 _pos = Vector2.zero;
        Transform _pawn;

        void Awake()
        {
            _pawn = transform;
        }

        void Update()
        {
            switch (System.GameInfo.GameState)
            {
                case System.GameStateEnum.game:
                case System.GameStateEnum.restart:
                case System.GameStateEnum.fallen:
                    if (FollowX == true)
                    {
                        // Each frame covers deltaTime × 5 of the remaining gap. At 0.02 s per
                        // frame that is 10% of the distance to the player.
                        _pos.x = Mathf.Lerp(_pawn.position.x, Player.position.x, Time.deltaTime * CF_SPEED);
                    }

                    if (FollowY == true)
                    {
                        _pos.y = Mathf.Lerp(_pawn.position.y, Player.position.y, Time.deltaTime * CF_SPEED);
                    }

                    _pawn.position = _pos;
                    break;
                default:
                    break;
            }
        }
    }
}
