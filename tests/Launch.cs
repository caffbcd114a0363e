// Test helper: a fresh launch of the game in its own load context (the game's static state as a new process has it, an empty GAME_DATA folder), driven through the host's own command interpreter.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public sealed class Launch : IDisposable
{
	class Context : AssemblyLoadContext
	{
		public Context () : base (isCollectible: true) { }
		protected override Assembly Load (AssemblyName name)
		{
			string path = Path.Combine (AppContext.BaseDirectory, name.Name + ".dll");
			return File.Exists (path) ? LoadFromAssemblyPath (path) : null;
		}
	}

	readonly Context m_Context = new Context ();
	readonly StringWriter m_Out = new StringWriter ();
	readonly object m_Host;
	public readonly string DataFolder;

	/// <summary>server: the leaderboard address (null: a stand-in of its own, stopped on Dispose); address: what the location stand-in reports, as the host's --address.</summary>
	public Launch (string scene = "SplashScene", string dataFolder = null, string server = null, string address = null)
	{
		DataFolder = dataFolder ?? Directory.CreateTempSubdirectory ("game-data-").FullName;
		Environment.SetEnvironmentVariable ("GAME_DATA", DataFolder);
		Assembly host = m_Context.LoadFromAssemblyPath (Path.Combine (AppContext.BaseDirectory, "Example.dll"));
		m_Host = Activator.CreateInstance (host.GetType ("GameHost"), (TextWriter)m_Out);
		if (address != null) Set (Type ("AndroidActivity"), "Address", address);
		m_Host.GetType ().GetMethod ("Start").Invoke (m_Host, new object[] { scene, server });
	}

	/// <summary>The leaderboard address the game was pointed at.</summary>
	public string Server
	{
		get { return (string)Get (Get (Type ("AspNetConnect"), "instance"), "urlHeader"); }
	}

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Run (params string[] commands)
	{
		m_Out.GetStringBuilder ().Clear ();
		foreach (string c in commands)
			m_Host.GetType ().GetMethod ("Execute").Invoke (m_Host, new object[] { c });
		return m_Out.ToString ();
	}

	public Type Type (string name)
	{
		foreach (Assembly a in m_Context.Assemblies)
			if (a.GetType (name) != null) return a.GetType (name);
		throw new ArgumentException (name);
	}

	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

	/// <summary>A static member of a game type, or a member of an object (field or property).</summary>
	public object Get (object target, string member)
	{
		Type t = target as Type ?? target.GetType ();
		object self = target is Type ? null : target;
		for (Type s = t; s != null; s = s.BaseType) {
			FieldInfo f = s.GetField (member, All);
			if (f != null) return f.GetValue (self);
			PropertyInfo p = s.GetProperty (member, All);
			if (p != null) return p.GetValue (self);
		}
		throw new MissingMemberException (t.Name, member);
	}

	/// <summary>Sets a static member of a game type, or a member of an object (field or property).</summary>
	public void Set (object target, string member, object value)
	{
		Type t = target as Type ?? target.GetType ();
		object self = target is Type ? null : target;
		for (Type s = t; s != null; s = s.BaseType) {
			FieldInfo f = s.GetField (member, All);
			if (f != null) { f.SetValue (self, value); return; }
			PropertyInfo p = s.GetProperty (member, All);
			if (p != null) { p.SetValue (self, value); return; }
		}
		throw new MissingMemberException (t.Name, member);
	}

	/// <summary>The component of the named game or engine type on the active object of that name.</summary>
	public object Find (string objectName, string typeName)
	{
		object go = Type ("UnityEngine.GameObject").GetMethod ("Find").Invoke (null, new object[] { objectName });
		Assert.NotNull (go);
		return go.GetType ().GetMethod ("GetComponent", new[] { typeof (Type) }).Invoke (go, new object[] { Type (typeName) });
	}

	public object Call (object target, string method, params object[] args)
	{
		Type t = target as Type ?? target.GetType ();
		return t.GetMethod (method, All).Invoke (target is Type ? null : target, args);
	}

	public void Dispose ()
	{
		object server = Get (m_Host, "Server");
		if (server != null) Call (server, "Stop");
		m_Context.Unload ();
	}
}
