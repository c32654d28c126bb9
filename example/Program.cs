// The host's part (what the Unity player does with the game's scenes): builds the three levels in
// code, with the objects and inspector values the scripts use, and plays typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Runs until standard input ends or Application.Quit sets Engine.quit; each line is one
	/// command.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Registers the levels in build order and loads level 0.</summary>
	public static void Start() {
		Engine.Reset();
		// The list position is the build index: LoadLevel(0) is Menu, 1 is LevelMenu and 2 is
		// Demo. Each Action builds that level's objects when it loads.
		Engine.levels = new List<(string, Action)> { ("Menu", Menu), ("LevelMenu", Picker), ("Demo", Demo) };
		// LoadLevel only sets Engine.pending. The Frame that follows builds the Menu at its start
		// and runs its scripts' Start in that same frame.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>tap X Y, key Escape, wait S, move NAME X Y Z or screen.</summary>
	public static void Command(string line) {
		// Extra spaces are dropped. A blank line gives no words, so FirstOrDefault is null and the
		// line is ignored.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault()) {
			case "tap": Engine.Frame((float.Parse(w[1]), float.Parse(w[2]))); break;
			case "key": Engine.Frame(null, Enum.Parse<KeyCode>(w[1])); break;
			// Runs one frame per 0.02 s, rounded so float error cannot lose a frame: wait 0.04
			// gives 2 frames and wait 11 gives 550.
			case "wait": for (int i = 0; i < Math.Round(float.Parse(w[1]) / Time.deltaTime); i++) Engine.Frame(); break;
			// Find sees only active objects, so an unknown or inactive name throws a
			// NullReferenceException here.
			case "move": GameObject.Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4])); break;
			// Lists only what OnGUI drew in the last frame, since Frame clears drawn before
			// calling OnGUI.
			case "screen": Engine.drawn.ForEach(Console.WriteLine); break;
			case null: break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	static Texture Art(string name) => new Texture { name = name };
	static AnimationClip Clip(string name) => new AnimationClip { name = name };
	/// <summary>
	/// Styles keep the order given. An empty name only fills a slot so that later names keep their
	/// index.
	/// </summary>
	static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

	static GameObject At(string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static void Menu() {
		FirstSceneScript menu = new GameObject("Menu").AddComponent<FirstSceneScript>();
		menu.skin = Skin("play", "more-games", "", "quit", "cancel", "settings");
		menu.backgroung = Art("menu-background");
		menu.btnExit = Art("exit-prompt");
	}

	static void Picker() {
		GameObject o = new GameObject("LevelMenu");
		o.AddComponent<AudioSource>();
		LevelMenu picker = o.AddComponent<LevelMenu>();
		picker.bg = Art("levels-background");
		for (int i = 1; i <= 10; i++)
			typeof(LevelMenu).GetField("GameLevel" + i, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance).SetValue(picker, Art("level" + i));
		picker.LevelLocked = Art("lock");
		picker.skins = Skin("", "", "", "", "", "", "", "back", "next", "play", "previous");
		picker.buttonClick = new AudioClip { name = "click" };
	}

	static void Demo() {
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<GunHanddle>().guns = new[] { new GameObject("Gun1"), new GameObject("Gun2") };
		// The AttackZone sits at the origin with radius 3, so the Animal's trigger of radius 2
		// meets it within 5 units.
		new GameObject("AttackZone") { tag = "attack", layer = 8 }.AddComponent<Collider>().radius = 3;
		At("Wall", 100, 0, 0).AddComponent<Collider>().radius = 2;

		GameObject soldier = At("Soldier", 0, 0, 50);
		Status status = soldier.AddComponent<Status>();
		soldier.AddComponent<Animation>();
		EnemyController enemy = soldier.AddComponent<EnemyController>();
		enemy.idleAnim = Clip("idle");
		enemy.attackAnim = Clip("fire");
		enemy.reloadAnim = Clip("reload");
		enemy.runAnim = Clip("run");
		// The templates wait at y = -100, out of the way. The bullet carries a Rigidbody, which
		// Instantiate copies to every clone.
		enemy.bullet = At("Bullet", 0, -100, 0).AddComponent<Rigidbody>().transform;
		enemy.flame = At("Flame", 0, -100, 0);
		enemy.bulletPosition = enemy.seePlayerFrom = enemy.flamePos = soldier.transform;
		enemy.status = status;
		// Mask 1 is layer 0 alone, so a Linecast with it sees Player, Wall and Animal but not the
		// AttackZone on layer 8.
		enemy.mask = 1;
		EnemyFireControl fire = soldier.AddComponent<EnemyFireControl>();
		fire.enemyFire = new GameObject("EnemyFire");
		fire.status = status;

		GameObject animal = At("Animal", 30, 0, 0);
		animal.AddComponent<Animation>();
		Collider trigger = animal.AddComponent<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 2;
		AttackOnPlayer attack = animal.AddComponent<AttackOnPlayer>();
		attack.status = animal.AddComponent<Status>();
		attack.patrolBehavior = animal.AddComponent<PatrolBehavior>();
		attack.attackAnimation = new[] { Clip("bite"), Clip("claw") };

		BombBlast bombs = new GameObject("Bombs").AddComponent<BombBlast>();
		bombs.prefeb = At("Blast", 0, -100, 0).transform;
		bombs.bombGeneratePoint = new[] { At("Point1", -20, 0, 20), At("Point2", 20, 0, 20), At("Point3", 0, 0, -20) };
		bombs.other = new GameObject("BombSound");
		bombs.other.AddComponent<AudioSource>().clip = new AudioClip { name = "blast" };
	}
}
