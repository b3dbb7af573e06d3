using UnityEngine;

namespace V1.Enemies
{
  /// <summary>
  /// Like Air but with a per-instance horizontal speed set by the spawner.
  /// </summary>
  public class AirWater : EnemyBase
  {
    private const float AIR_SPEED_Y = -1; // Скорость полёта по оси Y.

    public float SpeedX = 1f; // Скорость полёта по оси X.

    private float _deltaTime; // Время кода в предыдущем кадре.

    private Vector2 _pos; // Вектор координат для перемещения.

    private void Update()
    {
      _deltaTime = Time.deltaTime;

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
          _pos.y += _deltaTime * AIR_SPEED_Y;
        }

        // SpeedX sign decides direction; the spawner gives 4 to 5, moving right.
        _pos.x += _deltaTime * SpeedX;

        _pawn.position = _pos;
      }
    }
  }
}
