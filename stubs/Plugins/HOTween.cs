// Stands in for the HOTween tweening library: only its namespace, which CRWeaponAnimation names in a
// using directive (nothing of it is called).
namespace Holoville.HOTween
{
	public static class HOTween
	{
	}
}
