/// <summary>
/// The minigun fire script on the train and the enemy trucks: the same script as the robot's.
/// </summary>
public class MiniGun_FireScript_Handler1 : MiniGun_FireScript_Handler2
{
}
