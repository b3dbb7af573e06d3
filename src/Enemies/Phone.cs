using UnityEngine;

namespace V1.Enemies
{
  public class Phone : ArmoredEnemyBase
  {
    public Transform Player; // Трансформация игроока.

    /// <summary>
    /// Kept as two-dimensional so the z difference is dropped before normalising.
    /// </summary>
    private Vector2 _heading; // Вектор необходимого направления с учётом, что не цель и преследователь имею одноту координат.
    private Vector2 _direction; // Вектор направления.

    protected override void Shoting()
    {
      _heading = Player.position - _pawn.position;
      // Division by zero magnitude if the player sits exactly on the enemy.
      _direction = _heading / _heading.magnitude;

      _shot = Instantiate( Shot, ShotPoint.position,
        Quaternion.LookRotation( Vector3.back, _direction ) ).GetComponent<System.ShotController>();
      _shot.transform.parent = ShotsParent;
      // Turns the shot 90 degrees so its sprite axis matches the aimed direction.
      _shot.transform.Rotate(0f, 0f, 90f);
      _shot.Speed = 5f;
    }
  }
}
