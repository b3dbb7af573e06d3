using UnityEngine;

namespace V1.Enemies
{
  /// <summary>
  /// Enemy that drifts left at one unit per second; once destroyed it also sinks.
  /// </summary>
  public class Air : EnemyBase
  {
    private const float AIR_SPEED_X = -1; // Скорость полёта по оси X.
    private const float AIR_SPEED_Y = -1; // Скорость полёта по оси Y.

    private float _deltaTime; // Время кода в предыдущем кадре.

    private Vector2 _pos; // Вектор координат для перемещения.

    private void Update()
    {
      _deltaTime = Time.deltaTime;

      // Moves only during play and while the player has fallen; other states freeze it.
      switch (System.GameInfo.GameState)
      {
        case System.GameStateEnum.game:
        case System.GameStateEnum.fallen:

          UpdateMoving();

          break;
      }
    }

    private void UpdateMoving()
    {
      if(_active)
      {
        _pos = _pawn.position;

        // Если собираемся удалять соталкиваем его с экрана.
        if(_die)
        {
          // Negative speed makes a destroyed enemy sink off screen.
          _pos.y += _deltaTime * AIR_SPEED_Y;
        }

        _pos.x += _deltaTime * AIR_SPEED_X;

        _pawn.position = _pos;
      }
    }
  }
}
