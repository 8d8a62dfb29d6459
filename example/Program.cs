// The start: plays the host's part on the stand-in in stubs/. It lays the game's scenes out as
// objects wired through the scripts' public fields (art and sound are named placeholders), runs
// frames, and stands in for the player's taps and the camera's marker sightings.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

// Run turns seconds into frames of this length, so 2.5 s is 20 frames and 0.5 s is 4.
const float Step = 0.125f;  // seconds a frame
// The first argument picks the language by index: 0, 1 and 2 give Chinese, English and Japanese,
// as the tests show. int.Parse throws on a non-number.
int language = args.Length > 0 ? int.Parse(args[0]) : 0;

// The position set here is a world position. The stub does not move children with their parent, so
// callers add the parent's x themselves.
GameObject Obj(string name, float x = 0, GameObject parent = null, bool active = true)
{
    var go = new GameObject(name);
    go.transform.position = new Vector3(x, 0, 0);
    if (parent != null) go.transform.SetParent(parent.transform);
    go.SetActive(active);
    return go;
}
T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();
AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => new AudioClip { name = $"{name}_{i}" }).ToArray();
void Run(float seconds)
{
    // The count rounds seconds / Step up, so 1 s gives 8 frames.
    for (int i = 0; i < seconds / Step; i++) Host.Frame(Step);
}
string On(bool value) => value ? "on" : "off";

// Scene 0, the language menu, loads scene 1, the loading screen, which loads scene 2.
Host.SceneLoader = scene =>
{
    Console.WriteLine($"Scene {scene} loads");
    // This runs after LoadScene has ended scene 0's objects. The Loading script is then the only
    // thing left to bring up scene 2.
    if (scene == 1) Add<Loading>("Loading").loadscene = 2;
};
Console.WriteLine($"Language menu: the player picks {language}");
// ChooseLanguage loads scene 1 through Host.SceneLoader, and that ends this menu object as well.
Add<Language>("LanguageMenu").ChooseLanguage(language);
int frames = 0;
// Frames run until the loading screen activates scene 2, and the count is printed.
for (; Host.Scene != 2; frames++) Host.Frame(Step);
Console.WriteLine($"Loading screen: scene 2 came up after {frames} frames");

// Scene 2: the AR camera, title, sound panel, fan page, videos, markers and gallery.
var cam = Add<Camera>("ARCamera");
// The stub ray starts at the camera's z and reaches only objects at or beyond it. At -10,
// everything at z 0 is in reach.
cam.transform.position = new Vector3(0, 0, -10);
// 9:16 portrait, for which the tests expect orthographicSize 8.
cam.aspect = 9 / 16f;
cam.gameObject.AddComponent<Screen_Match>().cam = cam;

var title = Add<Text>("Title");
var titleText = title.gameObject.AddComponent<LocalizationText>();
(titleText.中文, titleText.英文, titleText.日文) = ("找鬼", "Ghost Hunt", "おばけ探し");
var logo = Add<Image>("Logo");
var logoImage = logo.gameObject.AddComponent<LocalizationImage>();
(logoImage.中文, logoImage.英文, logoImage.日文) = (new Sprite { name = "logo_zh" }, new Sprite { name = "logo_en" }, new Sprite { name = "logo_ja" });

var bgm = Obj("BGM");
var sound = Add<SoundSetting>("SoundPanel");
sound.BGM = bgm.AddComponent<AudioSource>();
var sfx = sound.VFX = Add<AudioSource>("SFX");
// Icon[0] and Icon[2] are the BGM on and off images. Icon[1] is the single SFX icon whose sprite
// changes.
sound.Icon = new[] { Add<Image>("BGM_On"), Add<Image>("SFX_Icon"), Add<Image>("BGM_Off") };
sound.Icon_Sprite = Enumerable.Range(0, 4).Select(i => new Sprite { name = "icon" + i }).ToArray();
var idle = Add<AudioSource>("IdleSFX");

// One frame runs OnEnable and Start on everything just laid out, before it is read.
Host.Frame(Step);
Console.WriteLine($"Screen_Match: aspect {cam.aspect}, orthographicSize {cam.orthographicSize}");
Console.WriteLine($"Title: {title.text}, logo: {logo.sprite.name}");

// Gallery: a button for each monster, its asset named as the monster's object.
string[] names = { "大嘴鬼", "插座怪", "眼睛怪", "垂頭鬼", "小老鼠", "開關怪", "自拍鬼" };
// It starts hidden. The gallery models are its children, so they stay inactive until it is shown.
var showUI = Obj("ShowUI", 0, null, false);
var backBtn = new[] { Obj("Back"), Obj("BackToGallery", 0, null, false) };
var (lockedSprite, unlockedSprite) = (new Sprite { name = "locked" }, new Sprite { name = "unlocked" });
var gallery = names.Select(name =>
{
    var button = Obj("Button_" + name);
    button.AddComponent<Image>();
    button.AddComponent<Button>();
    var illustration = button.AddComponent<Illustration>();
    // The monster's name equals the marker model's name, which is the PlayerPrefs key a find
    // saves. Finding the marker therefore unlocks this button.
    illustration.monster = new Monster { name = name, Name = name, Name_英 = name, Name_日 = name };
    illustration.monsterBtn = new[] { lockedSprite, unlockedSprite };
    (illustration.ShowUI, illustration.BackBtn, illustration.monsterObj) = (showUI, backBtn, Obj("Model_" + name, 0, showUI));
    (illustration.monsterName, illustration.monsterAbout) = (Add<Text>("MonsterName"), Add<Text>("MonsterAbout"));
    (illustration.ShowBg, illustration.ShowFlow) = (new Sprite { name = "ShowBg_" + name }, Add<Image>("ShowFlow"));
    return illustration;
}).ToArray();
var grandma = Add<Illustration_GrandMa>("GalleryPanel");
grandma.Monster_Btn = gallery.Select(g => g.GetComponent<Button>()).ToArray();
grandma.Grandma_obj = Obj("Grandma", 0, null, false);

// Markers: each a TrackableBehaviour with MonsterAR and its monster, found, tapped and lost.
var get = Obj("GetNotice", 0, null, false);
MonsterAR Marker(int i)
{
    // Markers stand 10 units apart and the stub raycast reaches half a unit, so a tap on one never
    // lands on another.
    var marker = Obj("Marker_" + names[i], 10 * i);
    marker.AddComponent<TrackableBehaviour>().TrackableName = "Marker_" + names[i];
    var ar = marker.AddComponent<MonsterAR>();
    ar.MonsterObj = Obj(names[i], 10 * i, marker, false);
    ar.Monster_Animator = ar.MonsterObj.AddComponent<Animator>();
    (ar.SFX, ar.Audio, ar.Get) = (sfx, new AudioClip { name = "Found" }, get);
    return ar;
}
GameObject Part(MonsterAR ar, string name, float dx, string tag = "Untagged")
{
    // Being children, parts can only be hit while the monster is shown.
    var part = Obj(name, ar.MonsterObj.transform.position.x + dx, ar.MonsterObj);
    part.tag = tag;
    part.AddComponent<Collider>();
    return part;
}
void Tap(string what, GameObject part, Animator animator, int layer = 0)
{
    // The clip count before the tap tells whether this tap played anything.
    int played = sfx.played.Count;
    Host.Tap(part.transform.position.x, 0, Step);
    Console.WriteLine($"  tap {what}: {animator.State(layer)}, clip {(sfx.played.Count > played ? sfx.played.Last().name : "none")}");
    // The stub animator keeps a state until the next Play, so going back to Idle stands in for the
    // clip's end. Taps act only from Idle.
    animator.Play("Idle", layer, 0);  // the clip ends
}
void Meet(MonsterAR ar, Action taps)
{
    // This frame runs OnEnable and Start on the new marker's scripts before the status changes.
    Host.Frame(Step);
    ar.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.DETECTED);
    Console.WriteLine($"Marker {ar.MonsterObj.name} found: shown {ar.MonsterObj.activeSelf}, {ar.Monster_Animator.State(0)}, clip {sfx.played.Last().name}, saved {PlayerPrefs.GetInt(ar.MonsterObj.name, 0)}, notice {On(get.activeSelf)}");
    // The tests expect the notice to be on at 1.5 s and gone by 2 s.
    Run(2.5f);
    Console.WriteLine($"  after 2.5 s: notice {On(get.activeSelf)}");
    // A find leaves the monster in Open, so it goes back to Idle for the first tap to count.
    ar.Monster_Animator.Play("Idle", 0, 0);
    taps();
    ar.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.NO_POSE);
    Host.Frame(Step);
    Console.WriteLine($"Marker {ar.MonsterObj.name} lost: shown {ar.MonsterObj.activeSelf}; gallery unlocked {gallery.Count(g => g.GetComponent<Button>().interactable)} of 7, grandma {On(grandma.Grandma_obj.activeSelf)}");
}

var mouth = Marker(0);
var mi = mouth.MonsterObj.AddComponent<Monster_interact>();
// A collider on the model itself, so a tap at its x hits the body.
mouth.MonsterObj.AddComponent<Collider>();
(mi.camera, mi.Monster_Animator, mi.SFX, mi.IdleSFX, mi.Audio) = (cam, mouth.Monster_Animator, sfx, idle, Clips(names[0], 3));
Meet(mouth, () =>
{
    Tap("body", mouth.MonsterObj, mi.Monster_Animator);
    Tap("body", mouth.MonsterObj, mi.Monster_Animator);
});

var socket = Marker(1);
var bet = socket.MonsterObj.AddComponent<MonsterBet_interact>();
(bet.camera, bet.Monster_Animator, bet.SFX, bet.IdleSFX, bet.Audio) = (cam, socket.Monster_Animator, sfx, idle, Clips(names[1], 2));
bet.ScreenMaterial = new Material { name = "Screen" };
socket.Monster_Animator.SetBool("Electricity", true);  // as the controller starts
bet.Texture = Enumerable.Range(0, 5).Select(i => new Texture { name = "screen" + i }).ToArray();
// Body and plug stand 2 units apart, so each tap meets only one of them.
var (body, plug) = (Part(socket, "Body", 0, "插座怪_body"), Part(socket, "插頭", 2));
Meet(socket, () =>
{
    foreach (var (what, part) in new[] { ("body", body), ("插頭", plug), ("body", body), ("插頭", plug) })
    {
        Tap(what, part, bet.Monster_Animator);
        Console.WriteLine($"    screen {bet.ScreenMaterial.mainTexture?.name}, Electricity {bet.Monster_Animator.GetBool("Electricity")}, idle sound {On(idle.enabled)}");
    }
});

var eyes = Marker(2);
var eye = eyes.MonsterObj.AddComponent<MonsterEye_interact>();
(eye.camera, eye.Monster_Animator, eye.SFX, eye.Audio) = (cam, eyes.Monster_Animator, sfx, Clips(names[2], 9));
var eyeParts = new[] { Part(eyes, "Right", 0), Part(eyes, "Left", 1), Part(eyes, "Eye", 2, "Eye01"), Part(eyes, "Eye", 3, "Eye05") };
Meet(eyes, () =>
{
    Tap("Right", eyeParts[0], eye.Monster_Animator);
    Tap("Left", eyeParts[1], eye.Monster_Animator);
    Tap("Eye01", eyeParts[2], eye.Monster_Animator);
    // Eye states play on the layer of their number, so Eye05 is read from layer 5.
    Tap("Eye05", eyeParts[3], eye.Monster_Animator, 5);
});

var hanging = Marker(3);
var head = hanging.MonsterObj.AddComponent<MonsterHead_interact>();
(head.camera, head.Monster_Animator, head.SFX, head.Audio) = (cam, hanging.Monster_Animator, sfx, Clips(names[3], 2));
var (foot, top) = (Part(hanging, "Foot", 0, "垂頭鬼_Foot"), Part(hanging, "Head", 2, "垂頭鬼_Head"));
Meet(hanging, () =>
{
    Tap("foot", foot, head.Monster_Animator);
    Tap("head", top, head.Monster_Animator);
});

var mouse = Marker(4);
var mice = mouse.MonsterObj.AddComponent<MonsterMice_interact>();
(mice.camera, mice.Monster_Animator, mice.SFX, mice.IdleSFX, mice.Audio) = (cam, mouse.Monster_Animator, sfx, idle, Clips(names[4], 3));
var miceParts = new[] { Part(mouse, "頭", 0, "小老鼠_頭"), Part(mouse, "手", 1, "小老鼠_手"), Part(mouse, "下", 2, "小老鼠_下") };
Meet(mouse, () =>
{
    foreach (var part in miceParts) Tap(part.name, part, mice.Monster_Animator);
});

var lamp = Marker(5);
var lightOff = lamp.MonsterObj.AddComponent<Monster_LightOff>();
lamp.MonsterObj.AddComponent<Collider>();
(lightOff.camera, lightOff.Render, lightOff.Light) = (cam, Add<SkinnedMeshRenderer>("LampMesh"), Obj("LampLight"));
lightOff.Material = new[] { new Material { name = "lit" }, new Material { name = "dark" } };
Meet(lamp, () =>
{
    for (int i = 0; i < 2; i++)
    {
        // The lamp has no animator, so the tap goes straight to the host.
        Host.Tap(lamp.MonsterObj.transform.position.x, 0, Step);
        Console.WriteLine($"  tap lamp: material {lightOff.Render.material.name}, light {On(lightOff.Light.activeSelf)}");
    }
});

var selfie = Marker(6);
// With an OpenObj set, a find shows the opener instead of the model.
selfie.OpenObj = Obj("自拍鬼_Open", 0, null, false);
var opener = selfie.OpenObj.AddComponent<Monster_自拍鬼開場>();
(opener.WhiteBG, opener.本尊, opener.Light) = (Obj("WhiteBG", 0, null, false), Obj("本尊", 0, null, false), Obj("SelfieLight", 0, null, false));
(opener.Render, opener.Material) = (Add<SkinnedMeshRenderer>("SelfieMesh"), new Material { name = "flash" });
Meet(selfie, () =>
{
    Console.WriteLine($"  opener at 2.5 s: material {opener.Render.material?.name}, light {On(opener.Light.activeSelf)}, WhiteBG {On(opener.WhiteBG.activeSelf)}");
    Run(0.5f);
    // !opener turns true through the stub's bool operator once the opener is destroyed.
    Console.WriteLine($"  opener at 3 s: WhiteBG {On(opener.WhiteBG.activeSelf)}, 本尊 {On(opener.本尊.activeSelf)}, opener removed {!opener}");
});

// The gallery's preview and turntable.
var preview = gallery[0];
(preview.monster.Name_英, preview.monster.Name_日) = ("Big Mouth", "大口おばけ");
(preview.monster.Introduce, preview.monster.Introduce_英, preview.monster.Introduce_日) = ("嘴比頭還大。", "Its mouth is bigger than its head.", "頭より大きな口。");
preview.PreviewMonster();
Console.WriteLine($"Preview: {preview.monsterName.text}: {preview.monsterAbout.text} (ShowUI {On(showUI.activeSelf)}, model {On(preview.monsterObj.activeSelf)}, back to gallery {On(backBtn[1].activeSelf)}, flow {preview.ShowFlow.sprite.name})");
var rotate = Add<MonsterRotate>("Turntable");
rotate.Monster = gallery.Select(g => g.monsterObj).ToArray();
rotate.chooseMonster(0);
rotate.OnPointerDown(1);
Run(1);
rotate.OnPointerUp();
Run(1);
Console.WriteLine($"Turntable: held 1 s, released 1 s, model turned to {rotate.Monster[0].transform.eulerAngles.y}°");

// Sound panel: BGM and SFX each switched off and on again.
foreach (var (what, toggle) in new (string, Action)[] { ("BGM", sound.BGMSet), ("BGM", sound.BGMSet), ("SFX", sound.VFXSet), ("SFX", sound.VFXSet) })
{
    toggle();
    Host.Frame(Step);
    Console.WriteLine($"Sound: {what} switched; BGM {On(sound.BGM.enabled)} (icon {(sound.Icon[0].gameObject.activeSelf ? "on" : "off")}), SFX {On(sfx.enabled)} (icon {sound.Icon[1].sprite.name})");
}

// Videos, each played to its end.
foreach (var (name, length) in new[] { ("Intro", 8f), ("片尾", 8f) })
{
    // The video is made inactive so its fields are set before OnEnable, which the stub calls on
    // the frame after SetActive(true).
    var video = Obj(name, 0, null, false).AddComponent<VideoCheck>();
    (video.VideoTime, video.BGM, video.Skip) = (length, bgm, Obj(name + "_Skip", 0, null, false));
    video.gameObject.SetActive(true);
    Host.Frame(Step);
    Console.Write($"Video {name}: BGM {On(bgm.activeSelf)}");
    Run(5.5f);
    Console.Write($", Skip at 5.5 s {On(video.Skip.activeSelf)}");
    // A further full length after 5.5 s passes the 8 s end, so the video has closed and BGM is
    // back.
    Run(length);
    Console.WriteLine($", closed {!video.gameObject.activeSelf}, BGM {On(bgm.activeSelf)}");
}

Console.WriteLine("Fan page button pressed");
Add<OpenUrl>("FanPage").Url();
