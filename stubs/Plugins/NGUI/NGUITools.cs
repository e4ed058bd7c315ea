// Stand-in for NGUI's helper functions.
public static class NGUITools {
	public static int RandomRange(int min, int max) {
		return UnityEngine.Random.Range(min, max + 1);
	}
}
