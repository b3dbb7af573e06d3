using UnityEngine;

namespace V1.Enemies
{
  /// <summary>
  /// Enemy that calls Shoting once per reload while visible and not destroyed.
  /// </summary>
  public class ArmoredEnemyBase : EnemyBase
  {
    public float ShotTime = 1f; // Время перезарядки.
    public Transform ShotPoint; // Точка вылета снаряда.
    public Transform ShotsParent; // Родитель снарядов.
    public GameObject Shot; // Префаб снаряда.

    protected System.ShotController _shot; // Снаряд.

    private float _deltaTime; // Время на кадре.

    private float _shot_time; // Время измерения интервалов между снарядами.

    protected override void AfterAwake()
    {
      // The first shot comes only after a full reload period.
      _shot_time = ShotTime;
    }

    private void Update()
    {
      _deltaTime = Time.deltaTime;

      switch(System.GameInfo.GameState)
      {
        case System.GameStateEnum.game:
        case System.GameStateEnum.fallen:

          UpdateShoting();

          break;
      }
    }

    private void UpdateShoting()
    {
      // Если активен и жив.
      if (_active & !_die)
      {
        // Если перезарядка не закончена.
        if (_shot_time > 0)
        {
          // Can go slightly negative; the next frame fires and resets.
          _shot_time -= _deltaTime;
        }
        // Иначе - была завершена перезарядка.
        else
        {
          // Восстанавливаем время перезарядки.
          _shot_time = ShotTime;

          Shoting();
        }
      }
    }

    /// <summary>
    /// Does nothing here; subclasses create the projectiles.
    /// </summary>
    protected virtual void Shoting()
    {
    }
  }
}
