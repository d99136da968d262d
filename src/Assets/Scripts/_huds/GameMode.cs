/// <summary>
/// Game modes valued by MagmaMenu's classic and fast mode constants.
/// </summary>
public enum GameMode
{
	GAME_MODE_CLASSIC = MagmaMenu.MODE_CLASSIC,
	GAME_MODE_ULTRA_TIME = MagmaMenu.MODE_FAST
}
