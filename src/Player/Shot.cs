/*
 * A player projectile that adds nothing to the shared ShotController.
 */
using UnityEngine;

namespace V1.Player
{
  public class Shot : System.ShotController
  {
  }
}
