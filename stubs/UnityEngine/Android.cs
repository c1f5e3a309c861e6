// Stand-in for UnityEngine's Android bridge (there is no Java here): each call prints one line, a
// runnable argument is run, object results are new bridge objects and value results their default.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Call runs any runnable argument at once, where Unity hands it to Java to run when Java
	/// chooses; Dispose frees nothing, where Unity's releases the Java reference.
	/// </summary>
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable {
		protected string label;
		string text;

		protected AndroidJavaObject() { }

		public AndroidJavaObject(string _className, params object[] _args) {
			label = _className;
			if (_className == "java.lang.String") text = (string)_args[0];
			Print("new " + _className, _args);
		}

		static void Print(string _call, object[] _args) =>
			Console.WriteLine("[android] " + _call + "(" + string.Join(", ", _args.Select(Show)) + ")");

		static string Show(object _arg) {
			switch (_arg) {
			case AndroidJavaObject o: return o.text != null ? "\"" + o.text + "\"" : o.label;
			case string s: return "\"" + s + "\"";
			case AndroidJavaRunnable _: return "runnable";
			default: return Convert.ToString(_arg, CultureInfo.InvariantCulture);
			}
		}

		static T Result<T>(string _label) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { label = _label } : default;

		public T GetStatic<T>(string _field) {
			Console.WriteLine("[android] " + label + "." + _field);
			return Result<T>(_field);
		}

		public void Call(string _method, params object[] _args) {
			Print(label + "." + _method, _args);
			foreach (AndroidJavaRunnable run in _args.OfType<AndroidJavaRunnable>()) run();
		}

		public T Call<T>(string _method, params object[] _args) {
			Call(_method, _args);
			return Result<T>(_method);
		}

		public T CallStatic<T>(string _method, params object[] _args) => Call<T>(_method, _args);

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string _className) { label = _className; }
	}
}
