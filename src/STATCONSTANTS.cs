// Base stats of the four guns, the defaults of their saved stats.
public static class STATCONSTANTS {
	public static int[] GunMinDamage = { 10, 15, 20, 30 };
	public static int[] GunMaxBarrel = { 20, 25, 30, 40 };
	public static int[] GunMinEngine = { 5, 8, 12, 16 };
	public static int[] GunMinArmor = { 10, 20, 30, 45 };
}
