using System.Collections;
using UnityEngine;
using V1.System;

namespace V1.Enemies
{
  /// <summary>
  /// Spawns water enemies behind the player at random intervals for as long as this object exists.
  /// </summary>
  public class AirBase : MonoBehaviour
  {
    private const float AB_TIME_RESPAUN_MIN = 1; // Минимальное время появления врага.
    private const float AB_TIME_RESPAUN_MAX = 5; // Максимальное время появления врага.

    private const int AB_AIR_HEALTH_MAX = 3; // Жизнь врага.

    private const float AB_AIR_POS_X = -8f; // Координата X.
    private const float AB_AIR_POS_Y = -2.6f; // Координата Y.

    private const float AB_AIR_SPEED_X_MIN = 4; // Минимальная горизонтальная скорость полёта.
    private const float AB_AIR_SPEED_X_MAX = 5; // Максимальная горизонтальная скорость полёта.

    public Transform Player; // Трансформация игрока.
    public Transform EnemiesParent; // Родитель врагов.

    public GameObject AirPrefab; // Префаб воздушного врага.

    private AirWater _air; // Воздушный враг.

    private Vector2 _pos; // Вектор координат для появления.

    private void Awake()
    {
      // Started by name so it could be stopped by the same name.
      StartCoroutine("Timer_Respaun");
    }

    // Таймер появления воздушного врага.
    protected IEnumerator Timer_Respaun()
    {
      while (true)
      {
        // Float range, so the wait is any value from 1 up to 5 seconds.
        yield return new Timer( Random.Range( AB_TIME_RESPAUN_MIN, AB_TIME_RESPAUN_MAX ) );

        RespaunAir();
      }
    }

    // Появление воздушного врага.
    private void RespaunAir()
    {
      // Spawned 8 units to the left of the player at a fixed height.
      _pos.x = Player.position.x + AB_AIR_POS_X;
      _pos.y = AB_AIR_POS_Y;

      // The prefab must carry AirWater, otherwise the following lines fail on null.
      _air = Instantiate( AirPrefab, _pos, Quaternion.identity ).GetComponent<AirWater>();
      _air.transform.parent = EnemiesParent;

      // Positive speed, so these enemies move right, toward the player.
      _air.SpeedX = Random.Range(AB_AIR_SPEED_X_MIN, AB_AIR_SPEED_X_MAX);
      // Integer range excludes the maximum, so adding one gives lives 1 to 3.
      _air.Life = Random.Range( 1, AB_AIR_HEALTH_MAX + 1 );
    }
  }
}
