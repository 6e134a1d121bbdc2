// Stand-in for the DisplayMetricsAndroid plugin (the device's display metrics): the stand-in screen at 160 dpi, scale 1.
using UnityEngine;

public static class DisplayMetricsAndroid {
	public static float Density => 1;
	public static int DensityDPI => 160;
	public static int WidthPixels => Screen.width;
	public static int HeightPixels => Screen.height;
	public static float ScaledDensity => 1;
	public static float XDPI => 160;
	public static float YDPI => 160;
}
