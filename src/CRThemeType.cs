/// <summary>
/// Weapon and skin theme. The classic theme has four names (the store's ThemeNormal and the
/// levels' ThemeDefault, ThemeClassic and ThemeQiucheng), all one value. The value goes into icon
/// names such as "club_0" and matches the store's theme slots 0, 1, 2.
/// </summary>
public enum CRThemeType
{
	ThemeNormal = 0,
	ThemeDefault = ThemeNormal,
	ThemeClassic = ThemeNormal,
	ThemeQiucheng = ThemeNormal,
	ThemeChristmas = 1,
	ThemePirate = 2,
}
