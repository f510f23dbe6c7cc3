// Plays the engine's part for the game's first scene, the main menu: makes the scene's objects, starts
// MainMenu, then does what its buttons and keys would. The stand-ins' log lines show what happened.
using System;
using UnityEngine;

var musicButton = new GameObject("MusicButton");
var bgSound = new GameObject("BgSound");
var music = bgSound.AddComponent<AudioSource>();
var soundOffButton = new GameObject("SoundOffButton");
var logo = new GameObject("Logo");
logo.SetActive(false);
var electrode = new GameObject("Electrode");
electrode.transform.position = new Vector3(-5, 0, 0);
var exitMenu = new GameObject("ExitMenu");
exitMenu.SetActive(false);

var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
menu.MusicButton = musicButton;
menu.BgSound = bgSound;
menu.SoundOffButton = soundOffButton;
menu.Logo = logo;
menu.Electrode = electrode;
menu.ExitMenu = exitMenu;

int frames = 0;
while (!logo.activeSelf) {
	Host.Frame();
	frames++;
}
Console.WriteLine($"Logo shown after {frames} frames, Electrode at x {electrode.transform.position.x}");

menu.Soundoff();
Console.WriteLine($"Sound off: music muted {music.mute}, SoundOffButton shown {soundOffButton.activeSelf}, MusicButton shown {musicButton.activeSelf}");

Host.PressKey(KeyCode.Escape);
Console.WriteLine($"Escape: ExitMenu shown {exitMenu.activeSelf}");

menu.LevelSelection();
Console.WriteLine($"Level selection: scene {Application.loadedLevel} loaded");
