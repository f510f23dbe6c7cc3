/*
 * Runs each medical tool script through a session on the shared SceneTest host and checks its
 * timeline by advancing simulated time in fixed steps. The host and the GameManager singleton are
 * shared, which is why SceneTest turns off parallel test runs. Each test builds the tool with
 * Script and fills the fields it reads with placed objects or child lists. It then drops the tool
 * off target to check the return to the tray, drops it on target and checks visible state at set
 * time offsets. Each test ends by checking that the tool's next object slides on and the tool is
 * destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : SceneTest
{
	/// <summary>
	/// Two children of the face holder. The tests that check faces set characterID to 1 and watch
	/// index 1.
	/// </summary>
	static GameObject[] Faces(GameObject faces, bool shown) { return Kids(faces, 2, shown); }

	[Fact]
	public void ThermometerPulsesInItsTrayThenReadsOnThePointerAndHandsOverToTheStethoscope()
	{
		// With characterID 1 this test watches the second sad and happy faces.
		GameManager.Instance.characterID = 1;
		var thermo = Script<DragThermometer>(0, -4.1f, "ThermoAnim", "Pointer", "StarParticle");
		Tip(thermo.ThermoCollider, thermo);
		thermo.Pointer.transform.position = new Vector3(0.5f, 1, 0);
		thermo.StethoScop.transform.position = new Vector3(5, 0, 0);
		var sad = Faces(thermo.SadFace, false);
		var happy = Faces(thermo.HappyFace, true);
		// The tray pulse swings the scale around 1: above 1.05 at 0.25 s, below 0.95 at 0.75 s.
		Host.Run(0.25f);
		Assert.True(thermo.transform.localScale.x > 1.05f);
		Host.Run(0.5f);
		Assert.True(thermo.transform.localScale.x < 0.95f);

		// Pressing shows the pointer and shrinks the tool to 0.8 within 0.3 s.
		Assert.True(Host.Press(thermo.gameObject));
		Assert.True(thermo.Pointer.activeSelf);
		Host.Run(0.3f);
		Assert.Equal(0.8f, thermo.transform.localScale.x);
		// Dropping at (-4, 3), far from the pointer at (0.5, 1), sends the tool back to the tray
		// at (0, -4.1) with the pulse running again. This is Miss written out so it can also check
		// that the reading animation and sad face did not start.
		Host.Move(new Vector3(-4, 3, 0));
		Host.Frame();
		Host.Release();
		Host.Run(0.3f);
		At(0, -4.1f, thermo.gameObject);
		Assert.True(thermo.GetComponent<ScaleTo>().enabled);
		Assert.False(thermo.Pointer.activeSelf || thermo.ThermoAnim.activeSelf || sad[1].activeSelf);

		// A drop on the pointer starts the reading with the sad face. At 2.9 s the tool rests at
		// (0.52, 0.98), and by 3.1 s the stars and happy face replace the sad face.
		Drag(thermo, 0.5f, 1);
		Assert.False(thermo.Pointer.activeSelf);
		Assert.True(thermo.ThermoAnim.activeSelf && sad[1].activeSelf);
		Assert.False(happy[1].activeSelf);
		Host.Run(2.9f);
		At(0.52f, 0.98f, thermo.gameObject);
		Assert.False(thermo.StarParticle.activeSelf);
		Host.Run(0.2f);
		Assert.True(thermo.StarParticle.activeSelf && happy[1].activeSelf);
		Assert.False(thermo.ThermoAnim.activeSelf || sad[1].activeSelf);
		// It lingers until between 3.95 s and 4.05 s, then leaves to x = -8 and is destroyed,
		// while the stethoscope slides from (5, 0) to the centre.
		Host.Run(0.85f);
		Assert.False(Gone(thermo.gameObject));
		Host.Run(0.1f);
		At(-8, 0.98f, thermo.gameObject);
		At(0, 0, thermo.StethoScop);
		Assert.True(Gone(thermo.gameObject) && Gone(thermo.ThermoAnim));
	}

	[Fact]
	public void StethoscopeOnTheChestPlaysTheHeartThenBringsTheBloodPressureMachine()
	{
		var stetho = Script<StethoScript>(0, -4.39f, "StethoPoint", "StarParticle");
		stetho.StethoMachine.transform.position = new Vector3(5, 0, 0);
		stetho.BPMachine.transform.position = new Vector3(5, 0, 0);
		// The heart is a child of the machine, with a silent AudioSource whose enabled flag On
		// reads as playing.
		var heart = Kids(stetho.StethoMachine, 1)[0];
		heart.AddComponent<AudioSource>().enabled = false;
		Host.Frame();

		Miss(stetho, 0, -4.39f, stetho.StethoPoint);
		// After the miss, the hidden point sits on the chest target.
		At(0.7f, -0.34f, stetho.StethoPoint);

		Drag(stetho, 0.7f, -0.34f);
		// The stethoscope settles at (0.61, -1.3), below the point it was dropped on.
		At(0.61f, -1.3f, stetho.gameObject);
		// Between 0.7 s and 0.9 s the machine arrives at x = 2.26 from x = 5 and the heart sound
		// starts.
		Host.Run(0.7f);
		Assert.False(On(heart));
		Host.Run(0.2f);
		At(2.26f, 0, stetho.StethoMachine);
		Assert.True(On(heart));
		// Sixty-four frames of the heart's scale must reach below 0.85 and above 0.95, which shows
		// it beats rather than resting.
		var scales = Enumerable.Range(0, 64).Select(i => { Host.Frame(); return heart.transform.localScale.x; }).ToList();
		Assert.True(scales.Min() < 0.85f && scales.Max() > 0.95f);
		// After 4 s the sound stops and stars show. 0.85 s later the machine is back at x = 5, the
		// stethoscope is at x = -5 and the pressure machine is centred.
		Host.Run(4);
		Assert.False(On(heart));
		Assert.True(stetho.StarParticle.activeSelf);
		Host.Run(0.85f);
		At(5, 0, stetho.StethoMachine);
		At(-5, -1.3f, stetho.gameObject);
		At(0, 0, stetho.BPMachine);
		Host.Run(0.2f);
		Assert.True(Gone(stetho.gameObject) && Gone(stetho.StethoMachine));
	}

	[Fact]
	public void BloodPressureCuffNeedsEightPumpsThenMakesWayForTheCotton()
	{
		var cuff = Script<DragBpMachine>(0, -4.14f, "BpMachine", "Pointer", "StarParticle");
		var parts = Kids(cuff.BpMachine, 2);
		cuff.Cotton.transform.position = new Vector3(8, 0, 0);
		Host.Frame();

		Miss(cuff, 0, -4.14f, cuff.Pointer);
		At(1.83f, -1.4f, cuff.Pointer);
		// The pressure machine stays hidden until the cuff lands on the pointer.
		Assert.False(cuff.BpMachine.activeSelf);

		// On landing, the pointer moves to (1, 0), the machine shows and the cuff's own mesh is
		// hidden.
		Drag(cuff, 1.83f, -1.4f);
		At(1, 0, cuff.Pointer);
		Assert.True(cuff.BpMachine.activeSelf);
		Assert.False(cuff.GetComponent<MeshRenderer>().enabled);
		// ShowBpAnim is called directly as one pump, seven times at 0.5 s apart, and the machine
		// must still be showing afterwards.
		for (int pump = 0; pump < 7; pump++) {
			cuff.ShowBpAnim();
			Host.Run(0.5f);
		}
		Host.Run(1);
		Assert.Equal(-315f, parts[0].transform.localRotation.eulerAngles.z);
		Assert.True(cuff.BpMachine.activeSelf);

		// The eighth pump ends the test: within 0.55 s the machine hides and the cuff shows again,
		// 0.4 s later stars appear, and 0.5 s later the cotton is centred.
		cuff.ShowBpAnim();
		Host.Run(0.55f);
		Assert.False(cuff.BpMachine.activeSelf);
		Assert.True(cuff.GetComponent<MeshRenderer>().enabled);
		Host.Run(0.4f);
		Assert.True(cuff.StarParticle.activeSelf);
		Host.Run(0.5f);
		At(0, 0, cuff.Cotton);
		Assert.True(Gone(cuff.gameObject) && Gone(cuff.BpMachine));
	}

	[Fact]
	public void OxygenMaskOnTheFaceThenTheButtonGivesThreeSecondsOfOxygen()
	{
		GameManager.Instance.characterID = 1;
		var mask = Script<DragMask>(0, -4.9f, "Pointer", "Steam", "StarParticle");
		Tip(mask.MaskCollider, mask);
		mask.OxyMachine.transform.position = new Vector3(5, 0, 0);
		// Characters gets two children, and the second one's child acts as the face, with a
		// running Animator and a hidden mesh.
		var face = Kids(mask.Characters, 2)[1];
		face = Kids(face, 1)[0];
		face.AddComponent<Animator>();
		face.AddComponent<MeshRenderer>().enabled = false;
		var happy = Faces(mask.HappyFace, true);
		var sad = Faces(mask.SadFace, false);
		// The oxygen script is pointed at the mask's faces, steam and characters, so both scripts
		// act on the same objects.
		var oxygen = Script<OxiScript>(3, 0, "Baloons", "StarParticles");
		var screen = Kids(oxygen.OxiScreen, 3, false);
		oxygen.OxiMask = mask.gameObject;
		oxygen.Characters = mask.Characters;
		oxygen.HappyFace = mask.HappyFace;
		oxygen.SadFace = mask.SadFace;
		oxygen.Steam = mask.Steam;
		oxygen.NextButton.transform.position = new Vector3(8, 0, 0);
		Host.Frame();

		// The mask returns to x = -0.1751425, not the x = 0 it was built at.
		Miss(mask, -0.1751425f, -4.9f, mask.Pointer);
		At(0.08f, 1.75f, mask.Pointer);
		Assert.False(mask.Steam.activeSelf);

		// On landing, the face swaps its animation for the mesh, the sad face and steam show, and
		// the mask sits at (0.14, 0.52). The machine reaches x = -1.76 within 1 s.
		Drag(mask, 0.08f, 1.75f);
		Assert.False(face.GetComponent<Animator>().enabled || happy[1].activeSelf);
		Assert.True(face.GetComponent<MeshRenderer>().enabled && sad[1].activeSelf && mask.Steam.activeSelf && mask.StarParticle.activeSelf);
		At(0.14f, 0.52f, mask.gameObject);
		Host.Run(1);
		At(-1.76f, 0, mask.OxyMachine);

		// A tap with no move presses the button. Its mesh hides and the first and third screen
		// children show.
		Assert.True(Host.Press(oxygen.gameObject));
		Host.Release();
		Assert.False(oxygen.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new[] { true, false, true }, screen.Select(s => s.activeSelf));
		// After 3 s of oxygen, the face animates again, balloons and the happy face show, and the
		// steam and the first screen child turn off.
		Host.Run(3);
		Assert.True(face.GetComponent<Animator>().enabled && happy[1].activeSelf && oxygen.Baloons.activeSelf && oxygen.StarParticles.activeSelf);
		Assert.False(sad[1].activeSelf || mask.Steam.activeSelf || screen[0].activeSelf);
		Host.Run(1);
		At(2.55f, 0, oxygen.NextButton);
		At(-8, 0, oxygen.OxiScreen);
		At(-8, 0.52f, mask.gameObject);
		Assert.True(Gone(mask.gameObject) && Gone(oxygen.OxiScreen));
	}

	[Fact]
	public void BloodTestTightensTheTourniquetThenFillsTheTubeFromTheNeedle()
	{
		var tourniquet = Script<DragTourniquet>(0, -4.2f, "Pointer", "Tourniquet");
		tourniquet.Pointer.transform.position = new Vector3(1, -1, 0);
		// Both veins start fully transparent so the fade-in can be measured.
		var veins = Kids(tourniquet.Veins, 2).Select(v => v.AddComponent<tk2dSprite>()).ToArray();
		veins[0].color = veins[1].color = new Color(1, 1, 1, 0);
		var needle = Script<DragBloodNeedle>(8, -4.2f, "Pointer");
		tourniquet.Needle = needle.gameObject;
		needle.gameObject.AddComponent<tk2dSprite>();
		needle.gameObject.AddComponent<tk2dButton>().enabled = false;
		Kids(needle.gameObject, 1);
		var tube = Script<DragBloodTube>(8, -4.2f);
		var blood = Kids(tube.gameObject, 2);
		// Blood starts empty: flow child hidden, level child at height 0.
		blood[1].SetActive(false);
		blood[0].transform.localScale = new Vector3(1, 0, 1);
		needle.Tube = tube.gameObject;
		tube.Pointer = needle.Pointer;
		tube.Needle = needle.gameObject;
		Host.Frame();

		Miss(tourniquet, 0, -4.2f, tourniquet.Pointer);
		Assert.False(tourniquet.Tourniquet.activeSelf);
		Assert.Equal(0f, veins[0].color.a);

		Drag(tourniquet, 1, -1);
		Assert.False(tourniquet.GetComponent<MeshRenderer>().enabled);
		Assert.True(tourniquet.Tourniquet.activeSelf);
		// The vein fade starts on landing: 0.02 alpha at once, full within 1 s, by which time the
		// tourniquet is destroyed.
		Assert.Equal(0.02f, veins[1].color.a, 3);
		Host.Run(1);
		Assert.True(veins[0].color.a >= 1 && Gone(tourniquet.gameObject));
		Host.Run(1);
		At(0, -4.2f, needle.gameObject);

		// Pressing the needle moves its pointer to the drop spot.
		Assert.True(Host.Press(needle.gameObject));
		At(1.29f, -0.92f, needle.Pointer);
		Host.Move(new Vector3(1.29f, -0.92f, 0));
		Host.Frame();
		Host.Release();
		// After the drop, the needle sprite's sorting order is 9, and after 1.5 s it sits 0.6
		// below the drop point.
		Assert.Equal(9, needle.GetComponent<tk2dSprite>().SortingOrder);
		Host.Run(1.5f);
		At(1.29f, -1.52f, needle.gameObject);
		At(0, -4.2f, tube.gameObject);

		// The tube shares the needle's pointer, which a press moves to (1.29, -2.2).
		Assert.True(Host.Press(tube.gameObject));
		At(1.29f, -2.2f, needle.Pointer);
		Host.Move(new Vector3(1.29f, -2.2f, 0));
		Host.Frame();
		Host.Release();
		At(1.29f, -3.3f, tube.gameObject);
		Assert.True(blood[1].activeSelf);
		// After 5.3 s the level reaches full height, the flow hides, the needle button is enabled
		// again and the pointer is at (1.29, -1.92).
		Host.Run(5.3f);
		Assert.Equal(1f, blood[0].transform.localScale.y);
		Assert.False(blood[1].activeSelf);
		Assert.True(needle.GetComponent<tk2dButton>().enabled && needle.Pointer.activeSelf);
		At(1.29f, -1.92f, needle.Pointer);
		Host.Run(1.5f);
		At(8, -3.3f, tube.gameObject);
	}

	[Fact]
	public void InjectionComesOnceTheCottonHasCleanedTheSkin()
	{
		GameManager.Instance.characterID = 1;
		var cotton = Script<DragDetol>(0, -4.1026f, "Pointer", "StarParticle");
		Tip(cotton.DetCollider, cotton);
		var effect = cotton.CottonEffect.AddComponent<tk2dSprite>();
		effect.color = new Color(1, 1, 1, 0);
		var injection = Script<DragInjection>(8, -4.14f, "Pointer", "StarParticle");
		cotton.Injection = injection.gameObject;
		injection.DetEffect = cotton.CottonEffect;
		Tip(injection.InjectionCollider, injection);
		injection.Pointer.transform.position = new Vector3(-0.5f, 0.5f, 0);
		injection.Pullar.transform.position = new Vector3(1, 1, 0);
		injection.Mask.transform.position = new Vector3(8, 0, 0);
		var happy = Faces(injection.HappyFace, true);
		var sad = Faces(injection.SadFace, false);
		Host.Frame();

		Miss(cotton, 0, -4.1026f, cotton.Pointer);
		At(-1.53f, -0.56f, cotton.CottonEffect);
		Assert.False(On(cotton.gameObject));
		Assert.Equal(0f, effect.color.a);

		// Cleaning needs the cotton held over the spot. One frame there plays the sound and sets
		// alpha 0.005. Moving away stops the sound and freezes the alpha, and the stars only come
		// after about 3.2 s of cleaning.
		Assert.True(Host.Press(cotton.gameObject));
		Host.Move(new Vector3(-1.53f, -0.56f, 0));
		Host.Frame();
		Assert.True(On(cotton.gameObject));
		Assert.Equal(0.005f, effect.color.a, 4);
		Host.Move(new Vector3(3, 3, 0));
		Host.Frame();
		Assert.False(On(cotton.gameObject));
		Assert.Equal(0.005f, effect.color.a, 4);
		Host.Move(new Vector3(-1.53f, -0.56f, 0));
		Host.Run(3.1f);
		Assert.False(cotton.StarParticle.activeSelf);
		Host.Run(0.1f);
		Assert.True(cotton.StarParticle.activeSelf && effect.color.a >= 1);
		Host.Run(0.5f);
		Host.Release();
		At(0, -4.14f, injection.gameObject);
		Assert.True(Gone(cotton.gameObject));

		// On landing, the injection is rotated to 124 degrees at (-0.14, 0.29), with sound and the
		// sad face.
		Drag(injection, -0.5f, 0.5f);
		Host.Run(1);
		Assert.Equal(124f, injection.transform.localRotation.eulerAngles.z);
		At(-0.14f, 0.29f, injection.gameObject);
		Assert.True(On(injection.gameObject) && sad[1].activeSelf);
		Assert.False(happy[1].activeSelf);
		// By 2.3 s later the plunger has moved from (1, 1) to (0.4, 0.6), the filler is empty, the
		// cleaned mark has faded out and the happy face shows.
		Host.Run(2.3f);
		At(0.4f, 0.6f, injection.Pullar);
		Assert.Equal(0f, injection.Filler.transform.localScale.y);
		Assert.True(effect.color.a <= 0 && happy[1].activeSelf);
		Assert.False(sad[1].activeSelf);
		Host.Run(1);
		At(0, 0, injection.Mask);
		Assert.True(injection.StarParticle.activeSelf && Gone(injection.gameObject) && Gone(cotton.CottonEffect));
	}

	[Fact]
	public void BandageUnrollsOverTheWoundAndEndsTheCheckUp()
	{
		var bandage = Script<DragBandage>(0, -4.09f, "Pointer", "Baloons", "StarParticle");
		bandage.BanApply.transform.position = new Vector3(0.5f, 0.5f, 0);
		// The bandage starts with zero height and must unroll to full height within 3 s.
		bandage.BanApply.transform.localScale = new Vector3(1, 0, 1);
		bandage.NextButton.transform.position = new Vector3(8, 0, 0);
		Host.Frame();

		Miss(bandage, 0, -4.09f, bandage.Pointer);
		At(0.5f, 0.5f, bandage.Pointer);

		Drag(bandage, 0.5f, 0.5f);
		Assert.False(bandage.Pointer.activeSelf);
		Host.Run(3);
		Assert.Equal(-2.8f, bandage.transform.position.y, 3);
		Assert.Equal(1f, bandage.BanApply.transform.localScale.y);
		Assert.True(bandage.Baloons.activeSelf && bandage.StarParticle.activeSelf);
		Host.Run(1);
		At(2.52f, 0, bandage.NextButton);
		At(-8, -2.8f, bandage.gameObject);
		// Only the script is destroyed, while the object stays at x = -8. A later press must not
		// show the pointer again.
		Assert.Null(bandage.GetComponent<DragBandage>());
		Host.Press(bandage.gameObject);
		Assert.False(bandage.Pointer.activeSelf);
	}
}
