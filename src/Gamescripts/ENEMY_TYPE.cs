/// <summary>
/// Enemy kinds; its one member is the soldier.
/// </summary>
public enum ENEMY_TYPE
{
	ENEMY_SOLDIER
}
