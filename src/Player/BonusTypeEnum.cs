namespace V1.Player
{
  /// <summary>
  /// Values are distinct codes from 1 to 4, not bit flags.
  /// </summary>
  public enum BonusTypeEnum
  {
    life = 0x01, // Добавить жизнь.
    speed = 0x02, // Увеличить скорость полёта.
    shrap = 0x03, // Мощнее вооружение.
    health = 0x04 // Устранение повреждений кораблю.
  }
}
