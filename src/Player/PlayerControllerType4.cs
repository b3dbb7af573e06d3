/*
 * Moves the player rightward along the terrain each frame and keeps a separate Board object at the
 * same point. Entering an Accelerator trigger arms one Space press, which adds a fading speed
 * boost and one point. If the player leaves the trigger without pressing, a fading slowdown
 * applies instead. Touching an Enemy-tagged trigger plays the damage sound and calls PlayerDie.
 */
using UnityEngine;

namespace V1.Player
{
  public class PlayerControllerType4 : PlayerControllerBase
  {
    private const float PC_ACCEL_SPEED_UP = 1.11f; // Ускорение лыжника при ускорении.
    private const float PC_ACCEL_SPEED_DOWN = -2f; // Торможение лыжника при приближении к линии.

    public GameObject Board;

    private Transform _boardPawn;
    private Animator _boardAnim;

    /// <summary>
    /// Set on entering an Accelerator trigger and cleared by the first Space press or by leaving,
    /// so each entry gives either one boost or one slowdown.
    /// </summary>
    private bool _accelerator;

    /// <summary>
    /// Added to PC_X_SPEED in UpdateMoving and brought back toward zero by deltaTime each frame, so
    /// a boost of 1.11 fades in about 1.11 seconds and a slowdown of -2 in about 2 seconds.
    /// </summary>
    private float _speed; // Скорость задавемая акселератором.

    private bool _speed_up; // Признак ускорения.
    private bool _speed_down; // Признак торможения.

    protected override void AfterAwake()
    {
      _boardPawn = Board.transform;
      _boardAnim = Board.GetComponent<Animator>();

      SetWeapon(0);
    }

    protected override void UpdateGame()
    {
      UpdateKey();

      UpdateMoving();
      UpdateSpeed();

      // The board is placed after the pawn has moved, so both show the same position this frame.
      _boardPawn.position = _pawn.position;
    }

    protected override void UpdateFallen()
    {
      UpdateMoving();
      _boardPawn.position = _pawn.position;
    }

    protected override void AfterRestartPlayer()
    {
      // Restarts the Board_Swim state from normalized time 0.
      _boardAnim.Play("Board_Swim", -1, 0f);
    }

    protected override void UpdateRestartPosition()
    {
      UpdateMoving();
    }

    protected override void UpdateNextLevel()
    {
      UpdateMoving();
      _boardPawn.position = _pawn.position;
    }

    private void UpdateKey()
    {
      // Ускорение.
      if (Input.GetKeyDown( KeyCode.Space ) && _accelerator)
      {
        _speed_up = true;
        _speed_down = false;

        _speed = PC_ACCEL_SPEED_UP;

        System.GameInfo.AddScore( 1 );

        _audioSource.PlayOneShot( AudioSpace );

        _accelerator = false;
      }
    }

    private void UpdateSpeed()
    {
      // Если использован акселератор.
      if (_speed_up)
      {
        // Если лыни ещё ускоряются.
        if (_speed > 0)
        {
          _speed -= _deltaTime;
        }
        // Иначе - лыжи находятся в максимальном ускорении.
        else
        {
          // Once the boost has dropped to zero or below, it is clamped to 0 and both flags clear,
          // leaving only the base speed.
          _speed = 0f;

          _speed_up = false;
          _speed_down = false;
        }
      }

      // Если лыжи замедляется.
      if (_speed_down)
      {
        // Если лыжи ещё замедляется.
        if (_speed < 0)
        {
          _speed += _deltaTime;
        }
        // Иначе - лыжи вернулись в исходное положение.
        else
        {
          _speed = 0;

          _speed_up = false;
          _speed_down = false;
        }
      }
    }

    private void UpdateMoving()
    {
      _pos.x = _pawn.position.x;
      // The ray starts half a unit above the pawn so it can still find ground that rises slightly
      // ahead.
      _pos.y = _pawn.position.y + .5f;

      _pos.x += _deltaTime * (PC_X_SPEED + _speed);

      // Если на пути нет препятствия.
      _hit = Physics2D.Raycast( _pos, Vector2.down, 10f, _lmPhysics );
      // With a hit on the Physics layer within 10 units below, the pawn snaps onto that surface;
      // with no hit it keeps its height and only x advances.
      if (_hit.collider != null)
      {
        _pos = _hit.point;
      }
      // Если препятствие есть.
      else
      {
        _pos.y = _pawn.position.y;
      }

      _pawn.position = _pos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      // Если задет акселератор (кувалда).
      if (collision.CompareTag( "Accelerator" ))
      {
        _accelerator = true;
      }

      if (collision.CompareTag( "Enemy" ))
      {
        // Воспроизводим звук.
        _audioSource.PlayOneShot( AudioDamage );
        PlayerDie();
      }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
      // Если игрок покинул зону действия акселератора.
      if (collision.CompareTag( "Accelerator" ) && _accelerator)
      {
        // Leaving the zone with the boost still armed replaces any current state with a slowdown
        // of -2.
        _speed_up = false;
        _speed_down = true;

        _speed = PC_ACCEL_SPEED_DOWN;

        _accelerator = false;
      }
    }
  }
}
