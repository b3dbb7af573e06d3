/*
 * Marks a pickup object with the bonus type the player applies when touching it.
 */
using UnityEngine;

namespace V1.Player
{
    public class BonusBase : MonoBehaviour
    {
        public BonusTypeEnum BonusType = BonusTypeEnum.life;
    }
}
