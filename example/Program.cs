// Plays the engine's part for one level and the main menu, through the stand-in in stubs/:
// builds the objects in code, steps frames, and sends input and trigger messages.
using System;
using UnityEngine;

// The camera's Camera component is what Camera.main returns, and the weapon's attack ray later
// starts from this camera.
var camera = new GameObject("Camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();

var player = new GameObject("Health") { tag = "Player" };
var stats = player.AddComponent<PlayerStats>();
stats.speed = 2;
stats.speedRun = 5;
stats.gravity = 0.5f;
stats.speedRotate = 90;
stats.DeathPanel = new GameObject("DeathPanel");
// The death panel starts hidden; the tests show that damage taking health to zero makes it active.
stats.DeathPanel.SetActive(false);
var weapon = player.AddComponent<Weapon>();
weapon.TheDammage = 10;
player.AddComponent<LockRotations>();
var body = player.AddComponent<CharacterController>();
player.AddComponent<Animation>();
player.AddComponent<AudioSource>();
// Transform.Find("Player") on the player's transform returns this child.
new GameObject("Player").transform.parent = player.transform;

var chest = new GameObject("Chest").AddComponent<Chest>();
var chestAudio = chest.gameObject.AddComponent<AudioSource>();
chest.coinSound = new AudioClip { name = "coin" };

var enemy = new GameObject("Enemy").AddComponent<EnemyHealth>();
// The enemy's collider is a unit box around this point, spanning z 1.5 to 2.5, on the camera's
// forward axis.
enemy.transform.position = new Vector3(0, 0, 2);
enemy.EnemyName = "Enemy";
enemy.gameObject.AddComponent<AdvancedAI>();
enemy.gameObject.AddComponent<Animation>();
enemy.gameObject.AddComponent<Collider>();

new GameObject("Level").AddComponent<SaveLevel2>();
var loader = new GameObject("Loader").AddComponent<loaderlevel2>();

Engine.Step();
Console.WriteLine($"Start: position {player.transform.position}, money {stats.money}");

Input.SetAxis("Vertical", 1);
Input.SetKey(KeyCode.UpArrow, true);
// Ten frames of 0.05 s give half a second of walking with the up arrow held.
for (int i = 0; i < 10; i++) Engine.Step(0.05f);
Input.SetAxis("Vertical", 0);
Input.SetKey(KeyCode.UpArrow, false);
Console.WriteLine($"Walked: position {player.transform.position}");

// The player's CharacterController is a Collider, so it serves as the other collider in trigger
// messages.
chest.SendMessage("OnTriggerEnter", body);
Console.WriteLine($"Chest entered: sound {chestAudio.played[0].name}");
chest.SendMessage("OnTriggerExit", body);
// Twenty default frames of 0.02 s are 0.4 s, past the 0.3 s after which the tests show a chest is
// removed.
for (int i = 0; i < 20; i++) Engine.Step();
Console.WriteLine($"Chest left: money {stats.money}, chest {(GameObject.Find("Chest") == null ? "gone" : "still there")}");

// The camera follows the player.
camera.transform.position = player.transform.position;
// The camera now sits inside the player's controller box, which Physics.Raycast skips, so the ray
// reaches the enemy. The loop repeats attacks until Find no longer sees the destroyed enemy.
while (GameObject.Find("Enemy") != null)
{
    Input.PressButton("Fire1");
    // A button press lasts one frame. 35 frames are 0.7 s, longer than the delay before the blow
    // lands, which the tests place between 0.5 and 0.62 s.
    for (int i = 0; i < 35; i++) Engine.Step();
    Console.WriteLine($"Attack: enemy health {enemy.Health}");
}
Console.WriteLine("Enemy destroyed");
// GUI.boxes is cleared each frame, so it holds only the last frame's HUD boxes.
foreach (var box in GUI.boxes) Console.WriteLine($"HUD box at {box.rect.x},{box.rect.y}: {box.text}");

loader.SendMessage("OnTriggerEnter", body);
// LoadLevel dooms every object. This step removes them, so the menu below starts in an empty
// scene.
Engine.Step();
Console.WriteLine($"Level loaded: {Application.loadedLevelName}; NewLevel2Save = {PlayerPrefs.GetInt("NewLevel2Save")}");

var menu = new GameObject("Menu").AddComponent<MainMenuButtons>();
menu.panelInfoCanvas = new GameObject("Info").AddComponent<Canvas>();
menu.panelInfoCanvas.enabled = false;
Engine.Step();
menu.InfoPanel();
Console.WriteLine($"InfoPanel: canvas shown {menu.panelInfoCanvas.enabled}");
menu.InfoPanel();
Console.WriteLine($"InfoPanel: canvas shown {menu.panelInfoCanvas.enabled}");
menu.ExitGame();
Console.WriteLine($"ExitGame: application quits {Application.hasQuit}");
