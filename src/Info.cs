using UnityEngine;


#if UNITY_IOS
	using UnityEngine.iOS;
#endif


public class Info
{
	//array Power Bike
	public static int[] mArrayIntPowerOfCar = { 40, 40, 50, 65, 50, 70, 85, 70, 90, 65, 90, 90, 90, 75, 80 };
	public static int[] mArrayIntPriceBike = { 0, 20000, 40000, 40000, 40000};
	public static int[] mArrayMapPrice = { 0, 15000, 30000 };
	public static byte[] mArrayMapSceneIndex = { 4, 5, 6 };
	public static byte mCurrentMap = 4;
}
