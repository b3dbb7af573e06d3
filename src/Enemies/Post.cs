using UnityEngine;

namespace V1.Enemies
{
  public class Post : ArmoredEnemyBase
  {
    protected override void Shoting()
    {
      // Fires one shot from ShotPoint with no rotation, at speed 5, with Direction set to -1.
      _shot = Instantiate( Shot, ShotPoint.position, Quaternion.identity ).GetComponent<System.ShotController>();
      _shot.transform.parent = ShotsParent;
      _shot.Speed = 5f;
      _shot.Direction = -1f;
    }
  }
}
