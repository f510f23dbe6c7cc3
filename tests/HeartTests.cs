/*
 * Drives each minigame of the heart scenes through Host. One frame gives every script its Start;
 * then come presses, drags, releases and timed Host.Run calls, with asserts on active flags,
 * renderers, scales, angles and log lines after each stage. The expected numbers fix how long each
 * step of the game scripts takes. Host.Run rounds up to whole frames of 1/64 s, so Run(0.3f) is 20
 * frames (0.3125 s) and Run(1.1f) is 71.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeartTests : SceneTest
{
	// Places the tool on each spot of its Electrode in turn.
	static void PlaceAll(DragElectrode tool, GameObject[] spots)
	{
		// Each spot must be hidden before its drag and shown after it. The 0.3 s run between spots
		// lets the drop finish before the next drag, so the spots are taken in array order.
		foreach (var spot in spots) {
			Assert.False(spot.activeSelf);
			Drag(tool, spot.transform.position.x, spot.transform.position.y);
			Assert.True(spot.activeSelf);
			Host.Run(0.3f);
		}
	}

	[Fact]
	public void ElectrodesThenConnectorsBringTheEcgMachineWhichReadsForFiveSeconds()
	{
		var electrodes = Script<DragElectrode>(0, -4, "Pointer", "StarParticles");
		var spots = Kids(electrodes.Electrode, 3, false);
		electrodes.Connecter.transform.position = new Vector3(8, 0, 0);
		var connectors = Script<DragElectrode>(8, -4, "Pointer", "StarParticles");
		// The connectors use the same DragElectrode script. isConnecter marks them, and pointing
		// the electrodes' Connecter at them chains the second stage to the first.
		connectors.isConnecter = true;
		electrodes.Connecter = connectors.gameObject;
		var plugs = Kids(connectors.Electrode, 2, false);
		var button = Script<ECGButton>(3, 3, "StarParticles", "Baloons");
		connectors.ECGmachine = button.ECGMachine;
		button.ECGMachine.transform.position = new Vector3(8, 0, 0);
		var screen = Kids(button.ECGMachine, 3, false);
		// One frame runs Start on every script before any press.
		Host.Frame();

		Miss(electrodes, 0, -4, electrodes.Pointer);
		At(0, 0, electrodes.Pointer);

		PlaceAll(electrodes, spots);
		// The renderer is already off right after the last spot, before any further frame has run.
		Assert.False(electrodes.GetComponent<MeshRenderer>().enabled);
		Host.Run(0.3f);
		Assert.True(electrodes.StarParticles.activeSelf && Gone(electrodes.gameObject));
		At(0, -4, connectors.gameObject);

		PlaceAll(connectors, plugs);
		// GetComponent skips destroyed components, so a null here means Dmask no longer has a live
		// BoxCollider, and Host.Press would refuse it.
		Assert.Null(connectors.Dmask.GetComponent<BoxCollider>());
		Host.Run(0.3f);
		At(-1.67f, 0, button.ECGMachine);
		Assert.True(connectors.StarParticles.activeSelf && Gone(connectors.gameObject));

		Assert.True(Host.Press(button.gameObject));
		Host.Release();
		Assert.False(button.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new[] { true, false, true }, screen.Select(s => s.activeSelf));
		// The reading takes 5 s (320 frames). Only after it do the masks and the first screen
		// child go away and the rewards appear.
		Host.Run(5);
		Assert.False(button.Masks.activeSelf || screen[0].activeSelf);
		Assert.True(button.StarParticles.activeSelf && button.Baloons.activeSelf);
		Host.Run(0.5f);
		At(-5, 0, button.ECGMachine);
		At(2.55f, 0, button.Next);
	}

	[Fact]
	public void TheSecondLeadToLandLoadsTheNextLevel()
	{
		var first = Script<DragLeads>(-0.84f, -4, "Pointer");
		var second = Script<DragLeads>(0.8f, -4, "Pointer");
		second.Id = 1;
		first.Lead = second.gameObject;
		second.Lead = first.gameObject;
		// Under a container at y -1 the world height the tween sets reads back a float step off its end value.
		var leads = Obj("Leads", 0, -1);
		foreach (var lead in new[] { first, second }) {
			lead.transform.SetParent(leads.transform);
			lead.gameObject.AddComponent<tk2dSprite>();
			Kids(lead.gameObject, 1);
		}
		first.Pointer.transform.position = new Vector3(-1, 1, 0);
		second.Pointer.transform.position = new Vector3(1, 1, 0);
		// Level 7 makes the one load that the second lead causes readable as 8, and shows that the
		// first lead's landing loads nothing.
		Host.SetLevel(7);
		Host.Frame();

		Miss(first, -0.84f, -4, first.Pointer);

		Drag(first, -1, 1);
		Assert.Equal(7, first.GetComponent<tk2dSprite>().SortingOrder);
		Assert.True(On(first.gameObject));
		Host.Run(1);
		At(1.95f, 7.36f, first.gameObject);
		Assert.False(On(first.gameObject));
		Assert.Equal(7, Application.loadedLevel);

		Drag(second, 1, 1);
		Host.Run(1);
		At(1.79f, 7.23f, second.gameObject);
		Assert.Equal(8, Application.loadedLevel);
		// Assert.Single proves the level was loaded once, not once per lead.
		Assert.Single(Host.Log, "LoadLevel 8");
	}

	[Fact]
	public void PacemakerGrowsInPlaceThenShowsTheRewards()
	{
		var pacemaker = Script<DragPaceMaker>(0, -4, "Pointer", "Baloons", "StarParticle");
		pacemaker.Pointer.transform.position = new Vector3(0.5f, -2.7f, 0);
		pacemaker.Next.transform.position = new Vector3(8, 0, 0);
		Host.Frame();

		Assert.True(Host.Press(pacemaker.gameObject));
		Assert.Equal(0.4f, pacemaker.transform.localScale.x);
		Assert.Equal(0f, pacemaker.transform.localRotation.eulerAngles.z);
		// Moving to (-4, 3), far from the pointer, and releasing there is a missed drop. The
		// asserts after 0.3 s show the tool turned to 40 degrees on z and the pointer hidden.
		Host.Move(new Vector3(-4, 3, 0));
		Host.Frame();
		Host.Release();
		Host.Run(0.3f);
		At(0, -4, pacemaker.gameObject);
		Assert.Equal(40f, pacemaker.transform.localRotation.eulerAngles.z);
		Assert.False(pacemaker.Pointer.activeSelf);

		Drag(pacemaker, 0.5f, -2.7f);
		Assert.True(On(pacemaker.gameObject));
		At(0.49f, -2.71f, pacemaker.gameObject);
		Host.Run(1);
		Assert.Equal(1f, pacemaker.transform.localScale.x);
		Assert.False(On(pacemaker.gameObject));
		Assert.True(pacemaker.Baloons.activeSelf && pacemaker.StarParticle.activeSelf);
		Host.Run(1);
		At(2.52f, 0, pacemaker.Next);
	}

	[Fact]
	public void OperationGoesFromMarkerToScalpelToRetractorsAndBack()
	{
		var marker = Script<DragMarker>(0, -4.24f, "Pointer", "StarParticle");
		Tip(marker.MarkerCollider, marker);
		marker.MarkerLine.transform.position = new Vector3(0.5f, 1, 0);
		// MarkerLine starts at zero scale on x and y. The 3 s run after the drag grows its x scale
		// to exactly 1.
		marker.MarkerLine.transform.localScale = new Vector3(0, 0, 1);
		var scalpel = Script<DragScalpel>(8, -4.24f, "SkinOpening", "Baloons", "StarParticle");
		Tip(scalpel.ScalCollider, scalpel);
		marker.Scalpel = scalpel.gameObject;
		scalpel.Pointer = marker.Pointer;
		scalpel.Cut.transform.position = scalpel.Cut2.transform.position = new Vector3(0.3f, 0.8f, 0);
		scalpel.Next.transform.position = new Vector3(8, 0, 0);
		var sides = Kids(scalpel.Retracters, 2);
		sides[0].transform.position = new Vector3(-0.5f, 0, 0);
		sides[1].transform.position = new Vector3(0.5f, 0, 0);
		var retractor = Script<DragLRetractor>(8, -4.2f, "Retracter1", "Retracter2");
		scalpel.Retracter = retractor.gameObject;
		retractor.Pointer = marker.Pointer;
		retractor.Scalpel = scalpel.gameObject;
		retractor.Cut = scalpel.Cut;
		retractor.SkinOpening = scalpel.SkinOpening;
		retractor.Retracter1.transform.position = new Vector3(-1, 0, 0);
		retractor.Retracter2.transform.position = new Vector3(1, 0, 0);
		Host.Frame();

		Miss(marker, 0, -4.24f, marker.Pointer);

		Drag(marker, 0.5f, 1);
		Assert.True(On(marker.gameObject));
		Host.Run(3);
		Assert.Equal(1f, marker.MarkerLine.transform.localScale.x);
		Assert.Equal(-2.8f, marker.transform.position.y, 3);
		Assert.False(On(marker.gameObject));
		Assert.True(marker.StarParticle.activeSelf);
		// The DragMarker script has been destroyed on its object, so this tool takes no further
		// drags.
		Assert.Null(marker.GetComponent<DragMarker>());
		Host.Run(0.5f);
		At(-8, -2.8f, marker.gameObject);
		At(0, -4.24f, scalpel.gameObject);

		// The drop point (0.3, 0.8) is where both Cut and Cut2 were put, so the same drag serves
		// the first cut and the second.
		Drag(scalpel, 0.3f, 0.8f);
		Host.Run(3);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.y);
		Assert.False(scalpel.MarkerLines.activeSelf || scalpel.Detol.activeSelf);
		Host.Run(0.6f);
		At(8, -4.24f, scalpel.gameObject);
		At(0, -4.2f, retractor.gameObject);

		// The retractor is dragged twice, once onto each side's position. Each drag shows its own
		// Retracter, and the second also turns off the tool's renderer.
		Drag(retractor, -0.5f, 0);
		Assert.True(retractor.Retracter1.activeSelf);
		Host.Run(1.1f);
		At(0, -4.2f, retractor.gameObject);
		Drag(retractor, 0.5f, 0);
		Assert.True(retractor.Retracter2.activeSelf);
		Assert.False(retractor.GetComponent<MeshRenderer>().enabled);
		Host.Run(1.1f);
		At(-1.6f, 0, retractor.Retracter1);
		At(1.6f, 0, retractor.Retracter2);
		Assert.True(scalpel.SkinOpening.activeSelf);
		Assert.False(scalpel.Cut.activeSelf);
		Assert.Null(retractor.GetComponent<DragLRetractor>());
		Host.Run(0.5f);
		At(0, -4.24f, scalpel.gameObject);

		// SkinOpening is hidden by hand, so the later check proves that the second cut shows it
		// again.
		scalpel.SkinOpening.SetActive(false);
		Drag(scalpel, 0.3f, 0.8f);
		Host.Run(3);
		Assert.Equal(1f, scalpel.Cut2.transform.localScale.y);
		Host.Run(0.7f);
		Assert.True(scalpel.SkinOpening.activeSelf);
		Host.Run(1);
		At(-8, -3.2f, scalpel.gameObject);
		At(-0.4f, 0, sides[0]);
		At(0.42f, 0, sides[1]);
		Assert.True(scalpel.Cut2.activeSelf);
		Host.Run(1);
		Assert.False(scalpel.Cut2.activeSelf);
		Assert.True(scalpel.Baloons.activeSelf);
		Host.Run(0.5f);
		At(2.55f, 0, scalpel.Next);
	}

	[Fact]
	public void GermsRoamInsideTheMarkersAndTheLastOneSmashedBringsTheHook()
	{
		var game = Script<GermSmashing>(0, 0, "StarParticle");
		game.Hook.transform.position = new Vector3(8, 0, 0);
		game.GermSound.AddComponent<AudioSource>();
		// xMax, xMin, yMax and yMin sit at x ±2 and y ±1.5. The loop below requires every germ to
		// stay within those bounds, give or take 0.051, on each of 300 frames.
		Obj("xMax", 2, 0);
		Obj("xMin", -2, 0);
		Obj("yMax", 0, 1.5f);
		Obj("yMin", 0, -1.5f);
		var germs = Kids(game.Germs, 7);
		foreach (var germ in germs) {
			germ.transform.localPosition = new Vector3(0, 0, 0);
			germ.AddComponent<AudioSource>();
			germ.AddComponent<Germ>();
			var smashing = germ.AddComponent<GermSmashing>();
			smashing.Germs = game.Germs;
			smashing.Hook = game.Hook;
			smashing.StarParticle = game.StarParticle;
			smashing.GermSound = game.GermSound;
		}
		for (int frame = 0; frame < 300; frame++) {
			Host.Frame();
			Assert.All(germs, g => Assert.InRange(g.transform.localPosition.x, -2.051f, 2.051f));
			Assert.All(germs, g => Assert.InRange(g.transform.localPosition.y, -1.551f, 1.551f));
		}

		// All six get OnMouseDown, but Host keeps only the last pressed object as held. The single
		// Release therefore sends OnMouseUp to germs[5] alone.
		foreach (var germ in germs.Take(6))
			Assert.True(Host.Press(germ));
		Host.Release();
		Host.Run(0.6f);
		Assert.Equal(6, Host.Log.Count(l => l.EndsWith(": Play")));
		Assert.Equal(new[] { false, false, false, false, false, false, true }, germs.Select(g => g.activeSelf));
		Assert.True(On(game.GermSound));
		Assert.False(game.StarParticle.activeSelf);

		Host.Press(germs[6]);
		Host.Release();
		Host.Run(0.25f);
		Assert.Equal(0.5f, germs[6].transform.localScale.x, 3);
		Host.Run(0.3f);
		Assert.False(germs[6].activeSelf || On(game.GermSound));
		Assert.True(game.StarParticle.activeSelf);
		Host.Run(0.5f);
		At(0, 0, game.Hook);
	}

	[Fact]
	public void BottleCapUnlocksThePicker()
	{
		// The picker starts locked. With its BoxCollider disabled Host.Press refuses it, and with
		// its ScaleTo disabled Host gives that script neither Start nor Update.
		var cap = Script<BottleCap>();
		cap.Picker.GetComponent<BoxCollider>().enabled = false;
		cap.Picker.AddComponent<ScaleTo>().enabled = false;
		Host.Frame();
		Assert.False(Host.Press(cap.Picker));

		Assert.True(Host.Press(cap.gameObject));
		Host.Release();
		Assert.True(cap.Picker.GetComponent<BoxCollider>().enabled && cap.Picker.GetComponent<ScaleTo>().enabled && On(cap.gameObject));
		Assert.False(cap.gameObject.activeSelf);
		Host.Run(0.25f);
		// ScaleTo got its Start and 16 Updates in these 16 frames. pulseTime is then 0.25, so the
		// factor is 1 + 0.1 × sin(π/2) = 1.1 of the rest scale read at that Start, above the 1.05
		// checked.
		Assert.True(cap.Picker.transform.localScale.x > 1.05f);
		Assert.True(Host.Press(cap.Picker));
	}
}
