/*
 * An enemy that adds nothing to EnemyBase's hit, collision and offscreen handling.
 */
using UnityEngine;

namespace V1.Enemies
{
  public class Border : EnemyBase
  {
  }
}
