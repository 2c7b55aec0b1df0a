using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body as a fresh start of the program: the game, the stand-ins and the host are loaded
/// anew, so no static state is left from another test. The body must capture nothing.
/// </summary>
public class Fresh : AssemblyLoadContext {
	static readonly string[] own = { "Assembly-CSharp", "Stubs", "Example", "Tests" };

	Fresh() : base(true) { }

	protected override Assembly Load(AssemblyName name) {
		string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
		return Array.IndexOf(own, name.Name) >= 0 ? LoadFromAssemblyPath(path) : null;
	}

	/// <summary>Runs the body with its own save folder, or the one given, as persistentDataPath.</summary>
	public static void Run(Action body, string saveFolder = null) {
		Fresh context = new Fresh();
		try {
			Type type = context.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location).GetType(body.Method.DeclaringType.FullName);
			type.Assembly.GetType("Fresh").GetMethod("Begin").Invoke(null, new object[] { saveFolder ?? Directory.CreateTempSubdirectory("minichase").FullName });
			MethodInfo method = type.GetMethod(body.Method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type, true), null);
		} catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Throw(e.InnerException);
		} finally {
			context.Unload();
		}
	}

	public static void Begin(string saveFolder) {
		Application.persistentDataPath = saveFolder;
		UnityEngine.Random.InitState(7);
	}

	/// <summary>The game started at the splash, Play clicked on the menu and the intro over.</summary>
	public static void InPlay(string beforePlay = "") {
		Host.Start();
		Play("wait 3.2\n" + beforePlay + "\ncall ButtonsCtrl ClickPlay\nwait 3.1");
		Assert.Equal("", GameVar.gameStatus);
	}

	public static T Get<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static object Field(object script, string name) {
		return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
	}

	/// <summary>What the game logs while the events are played.</summary>
	public static string Output(string events) {
		System.IO.TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Play(events); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Plays the events given, one a line, as the host's script would.</summary>
	public static void Play(string events) {
		Assert.Equal(0, Host.Play(new StringReader(events)));
		Assert.Empty(Engine.errors);
	}
}
