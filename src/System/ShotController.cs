/*
 * Moves a projectile along its own x axis at Speed units per second, reversed when Direction is
 * -1, and only while the game is active. It destroys itself when the level ends or when it is no
 * longer visible to any camera.
 */
using UnityEngine;


namespace V1.System
{
    public class ShotController : MonoBehaviour
    {
        public float Speed = 1;
        public float Direction = 1;

        Vector2 _pos;
        Transform _pawn;

        void Awake()
        {
            _pawn = transform;
        }

        void Update()
        {
            switch (GameInfo.GameState)
            {
                case GameStateEnum.game:
                case GameStateEnum.restart:
                case GameStateEnum.fallen:
                    // TransformDirection applies the shot's rotation, so a shot tilted 20 degrees
                    // travels on that slant.
                    _pawn.position += _pawn.TransformDirection(Direction, 0, 0) * Speed * Time.deltaTime;
                    break;
                case GameStateEnum.nextLevel:
                    Destroy(gameObject);
                    break;
                default:
                    break;
            }
        }

        void OnBecameInvisible()
        {
            Destroy(gameObject);
        }
    }
}
