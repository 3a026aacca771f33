/*
 * Drives the pad through Pad.Read the way a user would, and checks the status line, the printed
 * play lines and the tile widgets. xUnit builds a fresh PadTests for each test. Its constructor
 * sends Console output to a buffer and builds a new Pad, which empties the live list and resets
 * the input and the level request. It then runs one frame, so every object's Start has run before
 * the test begins. Centre and Flash locate a tile by column i and row j.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: the tests share it and must not run at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PadTests {
	readonly StringWriter output = new StringWriter ();
	readonly Pad pad;

	public PadTests () {
		// Set before the Pad exists, so that every play and load line printed by later frames
		// lands in the buffer.
		Console.SetOut (output);
		pad = new Pad ();
		pad.Read ("frames 1");
	}

	// Screen position of tile (i, j)'s centre, as "X Y".
	static string Centre (int i, int j) {
		// Local tile centres are shifted by half the screen, 640 and 360. For example, tile (2, 3)
		// sits at local x -106.67, y -9, which is screen x 533.33, y 369.
		return FormattableString.Invariant ($"{640 + 1280 / 6f * (i - 2.5f)} {153 + 72 * j}");
	}

	// Reads the line and returns what it played.
	string[] Played (string line) {
		output.GetStringBuilder ().Clear ();
		pad.Read (line);
		// Console.WriteLine may end lines with a carriage return before the newline, so each line
		// is trimmed before it is compared.
		return output.ToString ().Split ('\n').Where (l => l.StartsWith ("play")).Select (l => l.Trim ()).ToArray ();
	}

	UITexture Flash (int i, int j) {
		// Grid children come in clone order, column by column, as the first test checks: index i *
		// 6 + j is column i, row j.
		return pad.grid.transform.Cast<Transform> ().ElementAt (i * 6 + j).GetComponent<Scr_button> ().Obj_child.GetComponent<UITexture> ();
	}

	[Fact]
	public void GridClonesThirtySixTilesAndDropsTheTemplate () {
		Transform[] tiles = pad.grid.transform.Cast<Transform> ().ToArray ();
		Assert.Equal (36, tiles.Length);
		var clonner = pad.grid.GetComponent<ClonnerScript> ();
		AudioClip[][] rows = { clonner.V_sound1, clonner.V_sound2, clonner.V_sound3, clonner.V_sound4, clonner.V_sound5, clonner.V_sound6 };
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 6; j++) {
				GameObject tile = tiles[i * 6 + j].gameObject;
				Assert.Equal ((213, 72), (tile.GetComponent<UITexture> ().width, tile.GetComponent<UITexture> ().height));
				Assert.Equal (1280 / 6f * (i - 2.5f), tile.transform.localPosition.x, 3);
				Assert.Equal (-243 + 72 * (j + 0.5f), tile.transform.localPosition.y, 3);
				Assert.Same (rows[j][i], tile.audio.clip);
				Assert.Same (clonner.V_texture[j], tile.GetComponent<UITexture> ().mainTexture);
				Assert.Same (clonner.V_texture2[j], Flash (i, j).mainTexture);
			}
		}
		// Only the 36 clones stay, because the template has left both the grid and the live list.
		Assert.DoesNotContain (pad.template, GameObject.live);
	}

	[Fact]
	public void MouseOverATilePlaysItOnceAndLightsIt () {
		pad.Read ("volume 0.5");
		pad.Read ("pitch 0.7");
		// The expected volume is the slider value squared (0.5 gives 0.25), and the expected pitch
		// is the slider value plus 0.5 (0.7 gives 1.20).
		Assert.Equal (new[] { "play r3c2 volume 0.25 pitch 1.20" }, Played ("mouse " + Centre (2, 3)));
		Assert.Equal (1, Flash (2, 3).alpha);
		Assert.Empty (Played ("frames 5"));
		// Near the top edge of tile (0, 1): that tile alone, not the row above too.
		Assert.Equal (new[] { "play r1c0 volume 0.25 pitch 1.20" }, Played ("mouse 100 255"));
		// The top row's upper edge is at screen y 549, so y 700 lies above the grid and nothing
		// plays.
		Assert.Empty (Played ("mouse 640 700"));
	}

	[Fact]
	public void TwoTouchesPlayTwoTiles () {
		Assert.Equal (new[] { "play r0c1 volume 1.00 pitch 1.00", "play r5c4 volume 1.00 pitch 1.00" },
			Played ("touch " + Centre (1, 0) + " " + Centre (4, 5)).OrderBy (l => l));
	}

	[Fact]
	public void FlashStartsHiddenAndFadesOnceThePointerLeaves () {
		Assert.True (Flash (0, 0).alpha <= 0);
		pad.Read ("mouse " + Centre (0, 0));
		pad.Read ("frames 3");
		pad.Read ("mouse 0 0");
		// One frame after the pointer leaves, the flash has dropped from 1 to 0.99. Three more
		// frames take it to 0.96, which is 0.01 a frame.
		Assert.Equal (0.99f, Flash (0, 0).alpha, 4);
		pad.Read ("frames 3");
		Assert.Equal (0.96f, Flash (0, 0).alpha, 4);
	}

	[Fact]
	public void LoopButtonStartsAndStopsTheLoopAtTheGlobalVolume () {
		Assert.Contains ("loop btnOn playing at 1.00", pad.Read ("press loop"));
		Assert.Contains ("loop btnOn playing at 0.25", pad.Read ("volume 0.5"));
		// A release leaves the loop playing, and only the next press stops it.
		Assert.Contains ("loop btnOn playing", pad.Read ("release loop"));
		Assert.Contains ("loop btnOff stopped", pad.Read ("press loop"));
	}

	[Fact]
	public void MuteSilencesUntilPressedAgain () {
		Assert.StartsWith ("volume 0.00 | mute muteOff", pad.Read ("press mute"));
		Assert.Equal (new[] { "play r1c1 volume 0.00 pitch 1.00" }, Played ("mouse " + Centre (1, 1)));
		Assert.StartsWith ("volume 0.00", pad.Read ("volume 0.8"));
		Assert.StartsWith ("volume 0.64 | mute muteOn", pad.Read ("press mute"));
	}

	[Fact]
	public void VolumeIsTheSliderSquared () {
		Assert.StartsWith ("volume 0.25", pad.Read ("volume 0.5"));
	}

	[Fact]
	public void EscapeAsksForLevelZero () {
		// This holds because the Pad constructor clears any level an earlier test asked for.
		Assert.Null (Application.levelRequested);
		pad.Read ("escape");
		Assert.Equal (0, Application.levelRequested);
	}

	[Fact]
	public void SpeedButtonResetsThePitch () {
		pad.Read ("pitch 0.9");
		Assert.Equal (new[] { "play r2c2 volume 1.00 pitch 1.40" }, Played ("mouse " + Centre (2, 2)));
		pad.Read ("press speed");
		Assert.Equal (0.5f, pad.pitchSlider.GetComponent<UISlider> ().value);
		Assert.Equal (new[] { "play r3c2 volume 1.00 pitch 1.00" }, Played ("mouse " + Centre (2, 3)));
	}
}
