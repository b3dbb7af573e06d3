/*
 * Moves the player at a constant speed in the direction it faces, and each Space press flips that
 * direction. A separate Board object is moved to the player's position every frame. Movement uses
 * transforms rather than forces and continues in the fallen and next-level states.
 */
using UnityEngine;

namespace V1.Player
{
    using V1.System;

    public class PlayerControllerType2 : PlayerControllerBase
    {
        private const float PC_Y_POS = -3f;

        public GameObject Board;

        bool _viewRight = true;
        Transform _boardPawn;
        Animator _boardAnim;
        /// <summary>
        /// Local scales for facing right and left. The sign of x also sets the shot direction in
        /// the base class.
        /// </summary>
        Vector3 _vecRight = new Vector3(1, 1, 1);
        Vector3 _vecLeft = new Vector3(-1, 1, 1);

        protected override void AfterAwake()
        {
            _boardPawn = Board.transform;
            _boardAnim = Board.GetComponent<Animator>();
        }

        protected override void UpdateGame()
        {
            UpdateKey();
            UpdateMoving();
            _boardPawn.position = _pawn.position;
        }

        protected override void UpdateFallen()
        {
            UpdateMoving();
            _boardPawn.position = _pawn.position;
        }

        /// <summary>
        /// Restarts the board animation from its first frame on each respawn.
        /// </summary>
        protected override void AfterRestartPlayer()
        {
            _boardAnim.Play("Board_Swim", -1, 0);
        }

        /// <summary>
        /// Keeps x and puts the player back at y = -3.
        /// </summary>
        protected override void UpdateRestartPosition()
        {
            _pos.x = _pawn.position.x;
            _pos.y = PC_Y_POS;
            _pawn.position = _pos;
        }

        void UpdateKey()
        {
            if (Input.GetKeyDown(KeyCode.Space) == true)
            {
                _audioSource.PlayOneShot(AudioSpace);
                // change view
                _viewRight ^= true;

                if (_viewRight == true)
                {
                    _pawn.localScale = _vecRight;
                }
                else
                {
                    _pawn.localScale = _vecLeft;
                }
            }
        }

        void UpdateMoving()
        {
            // TransformVector takes the x-scale sign into account, so a flipped player moves
            // left.
            _pawn.position += _pawn.TransformVector(1, 0, 0) * PC_X_SPEED * _deltaTime;
        }

        protected override void UpdateNextLevel()
        {
            UpdateMoving();
            _boardPawn.position = _pawn.position;
        }
    }
}
