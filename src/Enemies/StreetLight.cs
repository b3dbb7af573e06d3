using UnityEngine;

namespace V1.Enemies
{
  public class StreetLight : ArmoredEnemyBase
  {
    /// <summary>
    /// Each time the reload ends, fires two shots from ShotPoint at speed 5, turned -135 and -45
    /// degrees about Z, so they leave in diverging directions.
    /// </summary>
    protected override void Shoting()
    {
      _shot = Instantiate( Shot, ShotPoint.position, Quaternion.identity ).GetComponent<System.ShotController>();
      _shot.transform.parent = ShotsParent;
      _shot.Speed = 5f;
      _shot.transform.Rotate(0f, 0f, -135f);

      _shot = Instantiate( Shot, ShotPoint.position, Quaternion.identity ).GetComponent<System.ShotController>();
      _shot.transform.parent = ShotsParent;
      _shot.Speed = 5f;
      _shot.transform.Rotate(0f, 0f, - 45f);
    }
  }
}
