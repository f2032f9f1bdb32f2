/// <summary>
/// Holds a mutable platform setting that starts as Android.
/// </summary>
public static class CONST {
	public enum EPlatform { AppStore, Android }

	public static EPlatform Platform = EPlatform.Android;
}
