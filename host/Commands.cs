// Turns a typed line into what a player does: time passing, a button's OnClick, typing, a key,
// a scene, collisions and triggers; and shows the screen.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// The first word picks the command and each case's guard checks the word count, so a known
	/// word with the wrong count falls through to "Unknown command". Bad numbers, unknown names and
	/// unknown keys end in the caught exceptions, which print only their message; a blank line does
	/// nothing.
	/// </summary>
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Everything after the second word, rejoined with single spaces, so "type Name hello
		// world" sets "hello world"; with only two words it is null, and type then sets an empty
		// text.
		string rest = w.Length > 2 ? string.Join(" ", w.Skip(2)) : null;
		try
		{
			switch (w.FirstOrDefault())
			{
				case null:
					return;
				case "wait" when w.Length == 2:
					// Seconds become whole frames of Engine.step: "wait 1" is 1 / 0.02 = 50
					// frames. The loop stops early once the game quits, and a zero or negative
					// time runs no frame.
					for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.step); i > 0 && !Engine.quit; i--) Engine.Frame();
					return;
				case "click" when w.Length >= 2:
					Click(w[1], rest);
					return;
				case "type" when w.Length >= 2:
					Named(w[1]).GetComponent<Text>().text = rest ?? "";
					return;
				case "key" when w.Length == 2:
					// The key counts as pressed for exactly one frame, because Frame clears keys
					// at its end.
					Engine.keys.Add(Enum.Parse<KeyCode>(w[1]));
					Engine.Frame();
					return;
				case "load" when w.Length >= 2:
					// Scene names may hold spaces, such as "Level 1", so every word after load is
					// rejoined.
					Engine.Load(string.Join(" ", w.Skip(1)));
					Engine.Frame();
					return;
				case "collide" when w.Length is 3 or 4:
					GameObject a = Named(w[1]), b = Named(w[2]);
					// Each round sends a hit both ways, each object getting the other's collider.
					// The rounds stop as soon as either object is destroyed, so "collide A B 5"
					// may run fewer than five.
					for (int i = w.Length == 4 ? int.Parse(w[3]) : 1; i > 0 && a && b; i--)
					{
						Engine.Send(a, "OnCollisionEnter", new Collision { collider = b.GetComponent<Collider>() });
						if (b) Engine.Send(b, "OnCollisionEnter", new Collision { collider = a.GetComponent<Collider>() });
					}
					return;
				case "trigger" when w.Length == 3:
					Engine.Send(Named(w[1]), "OnTriggerEnter", Named(w[2]).GetComponent<Collider>());
					return;
				case "show" when w.Length == 1:
					Show();
					return;
			}
			Console.WriteLine("Unknown command: " + line);
		}
		catch (Exception e) when (e is FormatException or ArgumentException or InvalidOperationException or OverflowException)
		{
			Console.WriteLine(e.Message);
		}
	}

	static GameObject Named(string name) =>
		Engine.all.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("No object named " + name);

	/// <summary>
	/// The target is split at its last dot into a type's full name and a method name. An instance
	/// method runs on the first component of that type on an active object. Only the first
	/// parameter takes the typed argument, converted by invariant-culture rules or parsed as an
	/// enum name; the rest get their declared defaults. "click Zenritro_IABManager.BUY 1" calls
	/// BUY(1).
	/// </summary>
	static void Click(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		Type type = dot < 0 ? null : typeof(GameConfigs2018).Assembly.GetType(target.Substring(0, dot));
		MethodInfo method = type?.GetMethod(target.Substring(dot + 1));
		if (method == null) throw new ArgumentException("No button calls " + target);
		Component self = Engine.Live().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c));
		if (!method.IsStatic && !self) throw new ArgumentException("No active " + type.Name);
		object[] args = method.GetParameters().Select((p, i) => i == 0 && arg != null
			? (p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg) : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture))
			: p.DefaultValue).ToArray();
		object result = Engine.Run(method, method.IsStatic ? null : self, args);
		if (method.ReturnType != typeof(void)) Console.WriteLine(target + " returned " + result);
	}

	/// <summary>Each active object holding a Text, a Button, a picture or a car controller.</summary>
	static void Show()
	{
		Console.WriteLine("Scene: " + Engine.scene);
		foreach (GameObject g in Engine.Live())
		{
			List<string> parts = new List<string>();
			foreach (Component c in g.GetComponents<Component>())
			{
				if (c is Text t) parts.Add("\"" + t.text + "\"");
				if (c is Button b) parts.Add(b.interactable ? "[button]" : "[button, not interactable]");
				if (c is Image i && i.sprite) parts.Add("picture " + i.sprite.name);
				if (c is Image f && f.fillAmount < 1) parts.Add("filled " + f.fillAmount.ToString(CultureInfo.InvariantCulture));
				if (c is RCC_CarControllerV3 car) parts.Add("hits " + car.hits + " of " + car.requiredhits);
				if (c is RCC_AICarController ai && ai.targetChase) parts.Add("chases " + ai.targetChase.name);
			}
			if (parts.Count > 0) Console.WriteLine(g.name + ": " + string.Join(", ", parts));
		}
	}
}
