/*
 * A fresh run of the game for one test: the game and its stand-ins are loaded anew in a load
 * context of their own, so that every static starts clean, as in a new process; the save folder
 * is a new temporary folder unless one is handed in, and the random numbers start from one seed.
 * The start (Program.Setup) builds the scenes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game, driven by the device commands, with reflection into its statics.
/// </summary>
public sealed class GameRun
{
	static readonly string Folder = Path.GetDirectoryName(typeof(GameRun).Assembly.Location);

	public readonly string SavePath;
	readonly Assembly Game;
	readonly Assembly Stubs;
	readonly Type Host;

	public GameRun(string savePath = null, string scene = "Load")
	{
		SavePath = savePath ?? Directory.CreateTempSubdirectory("game-test").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SavePath);
		var context = new Context();
		Stubs = context.LoadFromAssemblyPath(Path.Combine(Folder, "Stubs.dll"));
		Game = context.LoadFromAssemblyPath(Path.Combine(Folder, "Game.dll"));
		Host = Stubs.GetType("UnityEngine.EngineHost");
		Stubs.GetType("UnityEngine.Random").GetMethod("InitState").Invoke(null, new object[] { 1 });
		Game.GetType("Program").GetMethod("Setup").Invoke(null, null);
		Host.GetMethod("Start").Invoke(null, new object[] { scene });
	}

	/// <summary>
	/// Runs one command (see the README) and returns its text.
	/// </summary>
	public string Do(string command)
	{
		return (string)Host.GetMethod("Command").Invoke(null, new object[] { command });
	}

	/// <summary>
	/// Runs the commands one after another and returns all their text.
	/// </summary>
	public string DoAll(params string[] commands)
	{
		string text = "";
		foreach (string command in commands)
		{
			text += Do(command);
		}
		return text;
	}

	/// <summary>
	/// The value at a path of static and instance members, e.g. "Data.UsersInfo.Gold".
	/// </summary>
	public object Get(string path)
	{
		string[] names = path.Split('.');
		Type type = Find(names[0]);
		object value = null;
		for (int i = 1; i < names.Length; i++)
		{
			value = Member(type, value, names[i], null, false);
			type = value?.GetType();
		}
		return value;
	}

	/// <summary>
	/// Sets the member at the end of a path, e.g. Set("Data.UsersInfo.Diamond", 100).
	/// </summary>
	public void Set(string path, object newValue)
	{
		int last = path.LastIndexOf('.');
		string owner = path.Substring(0, last);
		object target = owner.Contains('.') ? Get(owner) : null;
		Type type = target?.GetType() ?? Find(owner);
		Member(type, target, path.Substring(last + 1), newValue, true);
	}

	/// <summary>
	/// Calls a static or instance method at the end of a path.
	/// </summary>
	public object Call(string path, params object[] args)
	{
		int last = path.LastIndexOf('.');
		string owner = path.Substring(0, last);
		object target = owner.Contains('.') ? Get(owner) : null;
		Type type = target?.GetType() ?? Find(owner);
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		foreach (MethodInfo m in type.GetMethods(all))
		{
			if (m.Name == path.Substring(last + 1) && m.GetParameters().Length == args.Length)
				return m.Invoke(target, args);
		}
		throw new MissingMethodException(path);
	}

	Type Find(string name)
	{
		return Game.GetType(name) ?? Stubs.GetType(name) ?? Stubs.GetType("UnityEngine." + name) ?? throw new TypeLoadException(name);
	}

	static object Member(Type type, object target, string name, object newValue, bool set)
	{
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		FieldInfo field = type.GetField(name, all);
		if (field != null)
		{
			if (set) field.SetValue(target, newValue);
			return field.GetValue(target);
		}
		PropertyInfo property = type.GetProperty(name, all);
		if (set) property.SetValue(target, newValue);
		return property.GetValue(target);
	}

	/// <summary>
	/// Loads Game.dll and Stubs.dll anew; everything else comes from the test's own context.
	/// </summary>
	class Context : AssemblyLoadContext
	{
		public Context() : base(false)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			if (name.Name == "Game" || name.Name == "Stubs")
				return LoadFromAssemblyPath(Path.Combine(Folder, name.Name + ".dll"));
			return null;
		}
	}
}
