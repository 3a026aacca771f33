// The host's part of the pad: builds the scene in code as the Unity scene would, runs frames as the
// engine does and reads one input line a frame. Art and clips are blank placeholders named so the
// output reads: clip rJcI is the tile in row J (from the bottom) and column I (from the left).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Pad {
	public readonly GameObject background, loop, pitchSlider, speed, grid, template, volumeSlider, mute, volume;
	readonly HashSet<GameObject> started = new HashSet<GameObject> ();

	public Pad () {
		GameObject.live.Clear ();
		Screen.width = 1280;
		Screen.height = 720;
		Input.touches = new Touch[0];
		Input.mousePosition = new Vector3 ();
		Application.levelRequested = null;

		background = new GameObject ("background");
		loop = new GameObject ("loop");
		pitchSlider = new GameObject ("pitch slider");
		speed = new GameObject ("speed");
		grid = new GameObject ("grid");
		template = new GameObject ("tile");
		var flash = new GameObject ("flash");
		volumeSlider = new GameObject ("volume slider");
		mute = new GameObject ("mute");
		volume = new GameObject ("volume");

		UITexture bg = background.AddComponent<UITexture> ();
		bg.width = 1280;
		bg.height = 720;
		bg.mainTexture = new Texture { name = "bg" };

		var buttonLoop = loop.AddComponent<ButtonLoop> ();
		buttonLoop.btnOn = new Texture { name = "btnOn" };
		buttonLoop.btnOff = new Texture { name = "btnOff" };
		buttonLoop.VolumeObj = volume;
		loop.AddComponent<UITexture> ().mainTexture = buttonLoop.btnOff;
		loop.AddComponent<AudioSource> ().clip = new AudioClip { name = "loop" };

		pitchSlider.AddComponent<UISlider> ().value = 0.5f;
		speed.AddComponent<UITexture> ().mainTexture = new Texture { name = "speed" };
		speed.AddComponent<Speed_mute> ().Slider = pitchSlider;

		template.transform.parent = grid.transform;
		template.AddComponent<UITexture> ();
		template.AddComponent<AudioSource> ();
		template.AddComponent<Scr_button> ().Obj_child = flash;
		flash.transform.parent = template.transform;
		flash.AddComponent<UITexture> ();

		var clonner = grid.AddComponent<ClonnerScript> ();
		clonner.Obj_to_clone = template;
		clonner.Obj_bg = background;
		clonner.Obj_volume = volume;
		clonner.Obj_pitch = pitchSlider;
		AudioClip[][] rows = { clonner.V_sound1, clonner.V_sound2, clonner.V_sound3, clonner.V_sound4, clonner.V_sound5, clonner.V_sound6 };
		for (int j = 0; j < 6; j++) {
			clonner.V_texture[j] = new Texture { name = "tile" + j };
			clonner.V_texture2[j] = new Texture { name = "flash" + j };
			for (int i = 0; i < 6; i++) {
				rows[j][i] = new AudioClip { name = "r" + j + "c" + i };
			}
		}

		volumeSlider.AddComponent<UISlider> ().value = 1;
		mute.AddComponent<UITexture> ();
		mute.AddComponent<GlobalVolumeMuteScript> ().Obj_volume = volume;
		var global = volume.AddComponent<GlobalVolumeScript> ();
		global.Obj_slider = volumeSlider;
		global.Obj_mute = mute;
		global.MuteOnTexture = new Texture { name = "muteOn" };
		global.MuteOffTexture = new Texture { name = "muteOff" };
	}

	// Start runs once on each live object before its first Update, objects made by a Start
	// included. Unity fixes no order between objects: this host takes the newest first, so a tile
	// fades before the grid lights it, and the volume is worked out before the grid and the loop
	// read it.
	public void Frame () {
		List<GameObject> fresh;
		while ((fresh = Newest (o => !started.Contains (o))).Count > 0) {
			foreach (GameObject o in fresh.Where (GameObject.live.Contains)) {
				started.Add (o);
				o.SendMessage ("Start");
			}
		}
		foreach (GameObject o in Newest (started.Contains).Where (GameObject.live.Contains)) {
			o.SendMessage ("Update");
		}
	}

	static List<GameObject> Newest (Func<GameObject, bool> which) {
		return GameObject.live.Where (which).Reverse ().ToList ();
	}

	// Takes one input line, runs its frames and returns the status line.
	public string Read (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w.FirstOrDefault ()) {
		case "mouse":
			Input.mousePosition = new Vector3 (Number (w[1]), Number (w[2]), 0);
			break;
		case "touch":
			Input.touches = Enumerable.Range (0, w.Length / 2).Select (k => new Touch { position = new Vector2 (Number (w[2 * k + 1]), Number (w[2 * k + 2])) }).ToArray ();
			break;
		case "press":
		case "release":
			new[] { loop, mute, speed }.First (o => o.name == w[1]).SendMessage ("OnPress", w[0] == "press");
			break;
		case "volume":
			volumeSlider.GetComponent<UISlider> ().value = Number (w[1]);
			break;
		case "pitch":
			pitchSlider.GetComponent<UISlider> ().value = Number (w[1]);
			break;
		case "escape":
			Input.keysHeld.Add (KeyCode.Escape);
			break;
		case "frames":
			frames = int.Parse (w[1]);
			break;
		default:
			return "input: mouse X Y | touch [X Y ...] | press|release loop|mute|speed | volume V | pitch V | escape | frames N";
		}
		for (int f = 0; f < frames; f++) {
			Frame ();
		}
		Input.keysHeld.Remove (KeyCode.Escape);
		return Status ();
	}

	static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	string Status () {
		AudioSource loopSound = loop.GetComponent<AudioSource> ();
		IEnumerable<string> lit = grid.transform.Cast<Transform> ()
			.Select (t => (t.gameObject.audio.clip?.name, t.gameObject.GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ().alpha))
			.Where (tile => tile.alpha > 0).Select (tile => FormattableString.Invariant ($"{tile.name}={tile.alpha:0.00}"));
		return FormattableString.Invariant ($"volume {volume.GetComponent<GlobalVolumeScript> ().Volume:0.00} | mute {mute.GetComponent<UITexture> ().mainTexture?.name}")
			+ FormattableString.Invariant ($" | loop {loop.GetComponent<UITexture> ().mainTexture.name} {(loopSound.isPlaying ? $"playing at {loopSound.volume:0.00}" : "stopped")}")
			+ FormattableString.Invariant ($" | pitch {pitchSlider.GetComponent<UISlider> ().value:0.00} | lit {string.Join (" ", lit)}")
			+ (Application.levelRequested == null ? "" : " | level " + Application.levelRequested);
	}
}

static class Program {
	static void Main () {
		var pad = new Pad ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			Console.WriteLine (pad.Read (line));
		}
	}
}
