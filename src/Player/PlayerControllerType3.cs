/*
 * The jumping player from Type1, without the constant push to the right.
 */
namespace V1.Player
{
    using V1.System;

    public class PlayerControllerType3 : PlayerControllerType1
    {
        protected override void UpdateMovingFixed()
        {
        }
    }
}
