// Stand-in for the native dialog plug-in (no Android UI here): it asks on the console and answers from
// the next input line; the yes label (any case) or `y` is yes, anything else or no input is no.
using System;

public class DialogManager {
	public static DialogManager Instance { get; } = new DialogManager();
	string yes = "Yes", no = "No";

	public void SetLabel(string _yes, string _no, string _close) {
		yes = _yes;
		no = _no;
	}

	public void ShowSelectDialog(string _message, Action<bool> _callback) {
		Console.WriteLine("[dialog] " + _message + " (" + yes + "/" + no + ")");
		string answer = Console.ReadLine()?.Trim();
		_callback(answer == "y" || string.Equals(answer, yes, StringComparison.OrdinalIgnoreCase));
	}
}
