// The program's start. It plays the engine's part: builds the scenes (Scenes.cs), runs frames of
// 1/60 s, and delivers the player's taps and the physics contacts, read as one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float FrameTime = 1 / 60f;

	// The colliders inside a trigger, which gets OnTriggerStay each fixed step.
	static List<(GameObject trigger, GameObject other)> inside = new List<(GameObject, GameObject)>();

	static Program()
	{
		Engine.FixedStep += () =>
		{
			inside.RemoveAll(p => !p.trigger || !p.other);
			foreach (var (trigger, other) in inside.ToArray())
				Engine.SendMessage(trigger, "OnTriggerStay", other.GetComponent<Collider>());
		};
	}

	public static void Main()
	{
		PlayerPrefs.Load("PlayerPrefs.txt");
		Scenes.Register();
		Engine.Load("Splash");
		Console.WriteLine("scene Splash");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Do(line);
		Engine.Quit();
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command and prints what it did.</summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			Console.WriteLine(Run(words));
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	static string Run(string[] w)
	{
		// A tap, a call or a contact lands on the next frame.
		if (new[] { "tap", "send", "enter", "exit", "hit" }.Contains(w[0]))
			Engine.Frame(FrameTime);
		switch (w[0])
		{
			case "tap":
				Button button = Find(w[1])?.GetComponent<Button>();
				if (button == null)
					return "no button " + w[1];
				if (!button.interactable)
					return w[1] + " is locked";
				button.onClick.Invoke();
				return "tapped " + w[1];
			case "send":
				return Send(Need(w[1]), w[2], w.Skip(3).ToArray());
			case "enter":
			case "exit":
				GameObject trigger = Need(w[1]), other = Need(w[2]);
				if (w[0] == "enter")
					inside.Add((trigger, other));
				else
					inside.Remove((trigger, other));
				Engine.SendMessage(trigger, w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
				return w[2] + (w[0] == "enter" ? " enters " : " leaves ") + w[1];
			case "hit":
				Engine.SendMessage(Need(w[1]), "OnCollisionEnter", new Collision(Need(w[2])));
				return w[1] + " hits " + w[2];
			case "axis":
				Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
				return "axis " + w[1] + " at " + w[2];
			case "drag":
				Input.Drag(float.Parse(w[1], CultureInfo.InvariantCulture));
				Engine.Frame(FrameTime);
				return "dragged " + w[1];
			case "wait":
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); i > 0 && !Engine.QuitRequested; i--)
					Engine.Frame(FrameTime);
				return "waited " + w[1] + " s";
			case "show":
				return Show(w.Length > 1 ? Need(w[1]) : null);
			case "quit":
				Engine.QuitRequested = true;
				return "bye";
		}
		return "unknown command " + w[0];
	}

	static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(g => g.name == name);
	}

	static GameObject Need(string name)
	{
		return Find(name) ?? throw new ArgumentException("no active " + name);
	}

	/// <summary>Calls the first public method of that name and arity on the object's scripts.</summary>
	static string Send(GameObject g, string method, string[] args)
	{
		foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
			if (m == null)
				continue;
			m.Invoke(script, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			return "sent " + method + " to " + g.name;
		}
		return "no " + method + " on " + g.name;
	}

	/// <summary>
	/// The scene, then each active Text, Image, Button and material, under one object or everywhere;
	/// under one object, also where each active object stands in the world.
	/// </summary>
	static string Show(GameObject under)
	{
		List<string> lines = new List<string> { "scene " + Engine.SceneName };
		foreach (GameObject g in Engine.Objects.Where(g => under == null || Within(g, under)))
		{
			List<string> parts = new List<string>();
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			Button button = g.GetComponent<Button>();
			MeshRenderer mesh = g.GetComponent<MeshRenderer>();
			if (text != null && text.enabled)
				parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
			if (image != null && image.enabled)
				parts.Add("image " + image.sprite + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.color.a < 1 ? " alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture) : ""));
			if (button != null && button.enabled)
				parts.Add(button.interactable ? "button" : "button locked");
			if (mesh != null && mesh.material != null)
				parts.Add("material " + mesh.material + (mesh.material.mainTexture.name == mesh.material.name ? "" : "/" + mesh.material.mainTexture));
			if (under != null)
				parts.Add("at " + g.transform.position + " turned " + g.transform.eulerAngles);
			if (parts.Count > 0)
				lines.Add("  " + g.name + ": " + string.Join(", ", parts));
		}
		return string.Join(Environment.NewLine, lines);
	}

	static bool Within(GameObject g, GameObject under)
	{
		return g == under || (g.transform.parent != null && Within(g.transform.parent.gameObject, under));
	}
}
