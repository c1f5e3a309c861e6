using UnityEngine;

/// <summary>
/// Small shared helpers: camera layers and number formatting.
/// </summary>
public class gin {
	public static void ShowLayer (string _layer, bool _show) {
		int bit = 1 << LayerMask.NameToLayer(_layer);
		if (_show) {
			Camera.main.cullingMask |= bit;
		} else {
			Camera.main.cullingMask &= ~bit;
		}
	}
	
	/// <summary>
	/// Groups thousands with commas: 12345 gives "12,345".
	/// </summary>
	public static string Separator (int _value) {
		return _value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}
}
