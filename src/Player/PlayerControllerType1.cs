/*
 * Jumping runner. The player is pushed right at a constant speed, Space jumps, holding Space
 * raises the jump, and a second press soon after take-off drives the player down through
 * platforms. Ground contact is sampled in FixedUpdate and read by CheckJump in Update, and short
 * coroutines open the hold and drop windows.
 */
using System.Collections;
using UnityEngine;

namespace V1.Player
{
    using V1.System;

    public class PlayerControllerType1 : PlayerControllerBase
    {
        /// <summary>
        /// Take-off applies an impulse of 7, then 0.4 per physics step while Space is held during
        /// the 0.5 s hold window. At 50 steps per second, a full hold adds about 25 × 0.4 = 10.
        /// </summary>
        private const float PC_JUMP_FORCE = 0.4f;
        private const float PC_JUMP_FORCE_START = 7f;
        /// <summary>
        /// PC_DISABLE_PHYS is how long a drop passes through platforms. PC_TIMER_DOWN is the window
        /// after take-off in which a drop can start.
        /// </summary>
        private const float PC_DISABLE_PHYS = 0.2f;
        private const float PC_TIMER_JUMPING = 0.5f;
        private const float PC_TIMER_DOWN = 0.3f;
        /// <summary>
        /// Height at which the player respawns, keeping its current x.
        /// </summary>
        private const float PC_Y_POS = -1f;

        bool _ground;
        bool _platform;
        bool _jump;
        bool _down;
        float _deltaTimeFixed;

        private void FixedUpdate()
        {
            _deltaTimeFixed = Time.deltaTime;

            switch (GameInfo.GameState)
            {
                case GameStateEnum.game:
                    UpdatePhysicsFixed();
                    CheckJumpFixed();
                    UpdateMovingFixed();
                    break;

                case GameStateEnum.nextLevel:
                    UpdateNextLevelFixed();
                    break;
            }
        }

        protected override void UpdateGame()
        {
            CheckJump();
        }

        /// <summary>
        /// Clears velocity so a respawn does not carry over the momentum of the fall.
        /// </summary>
        protected override void UpdateRestartPosition()
        {
            _rigidbody.velocity = Vector2.zero;
            _pos.x = _pawn.position.x;
            _pos.y = PC_Y_POS;
            _pawn.position = _pos;
        }

        /// <summary>
        /// After the level exit is reached, the player keeps running right under physics.
        /// </summary>
        void UpdateNextLevelFixed()
        {
            _rigidbody.velocity = new Vector2(PC_X_SPEED, _rigidbody.velocity.y);
        }

        /// <summary>
        /// Checks a 0.1 radius circle at the pivot against the Physics layer. Any hit means the
        /// player stands on something, and _ground is set only when that surface is tagged Ground.
        /// With no hit, _ground keeps its last value. Falling below y = -5 kills the player.
        /// </summary>
        void UpdatePhysicsFixed()
        {
            _collider = Physics2D.OverlapCircle(_pawn.position, 0.1f, _lmPhysics);

            if (_collider != null)
            {
                _platform = true;

                if (_collider.CompareTag("Ground") == true)
                {
                    _ground = true;
                }
                else
                {
                    _ground = false;
                }
            }
            else
            {
                _platform = false;
            }

            if(_pawn.position.y < -5)
            {
                PlayerDie();
            }
        }

        /// <summary>
        /// A drop needs the 0.3 s window from the last take-off to be open and the last surface
        /// touched not to be tagged Ground. It cancels the hold window and turns off Player–Physics
        /// collisions for 0.2 s, so the player falls through.
        /// </summary>
        void CheckJump()
        {
            if (Input.GetKeyDown(KeyCode.Space) == true)
            {
                if (_platform == true)
                {
                    _rigidbody.AddForce(_pawn.up * PC_JUMP_FORCE_START, ForceMode2D.Impulse);
                    StartCoroutine("Timer_Jumping");
                    StartCoroutine("Timer_Down");
                    _audioSource.PlayOneShot(AudioSpace);
                }
                else if (_down == true && _ground == false)
                {
                    _rigidbody.AddForce(-_pawn.up * PC_JUMP_FORCE_START, ForceMode2D.Impulse);
                    _jump = false;
                    _down = false;
                    StartCoroutine("JumpDown");
                }
            }
        }

        /// <summary>
        /// Runs once per physics step, so the extra lift does not depend on frame rate.
        /// </summary>
        void CheckJumpFixed()
        {
            if (Input.GetKey(KeyCode.Space) == true)
            {
                if (_jump == true)
                {
                    _rigidbody.AddForce(_pawn.up * PC_JUMP_FORCE, ForceMode2D.Impulse);
                }
            }
        }

        IEnumerator JumpDown()
        {
            Physics2D.IgnoreLayerCollision(_layerPlayer, _layerPhysics, true);

            yield return new WaitForSeconds(PC_DISABLE_PHYS);

            Physics2D.IgnoreLayerCollision(_layerPlayer, _layerPhysics, false);
        }

        IEnumerator Timer_Jumping()
        {
            _jump = true;

            yield return new WaitForSeconds(PC_TIMER_JUMPING);

            _jump = false;
        }

        IEnumerator Timer_Down()
        {
            _down = true;

            yield return new WaitForSeconds(PC_TIMER_DOWN);

            _down = false;
        }

        /// <summary>
        /// Only x is driven here; y is left to gravity and jumps. The method is virtual so a
        /// subclass can drop the forward push.
        /// </summary>
        protected virtual void UpdateMovingFixed()
        {
            _rigidbody.velocity = new Vector2(PC_X_SPEED, _rigidbody.velocity.y);
        }

        protected override void TriggerEnter(Collider2D collision)
        {
        }
    }
}
