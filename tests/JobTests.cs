using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using static Lay;

/// <summary>
/// One test a job of the game, from the language menu to grandma.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Fresh() runs before every one. PlayerPrefs,
    /// Language.language and Host state are static and would otherwise carry over.
    /// </summary>
    public JobTests() => Fresh();

    [Fact]
    public void ChooseLanguage_SetsLanguageAndLoadsScene1()
    {
        int loaded = -1;
        // Records the scene index instead of laying the scene out.
        Host.SceneLoader = i => loaded = i;
        Add<Language>("Menu").ChooseLanguage(2);
        Assert.Equal(2, Language.language);
        Assert.Equal(1, loaded);
        Assert.Equal(1, Host.Scene);
    }

    [Theory]
    [InlineData(0, "中", "zh")]
    [InlineData(1, "en", "en")]
    [InlineData(2, "日", "ja")]
    [InlineData(3, "set", "set")]
    public void Localization_PicksTheFieldOfTheLanguage(int language, string text, string sprite)
    {
        Language.language = language;
        var title = Add<Text>("Title");
        title.text = "set";
        var lt = title.gameObject.AddComponent<LocalizationText>();
        (lt.中文, lt.英文, lt.日文) = ("中", "en", "日");
        var image = Add<Image>("Logo");
        image.sprite = new Sprite { name = "set" };
        var li = image.gameObject.AddComponent<LocalizationImage>();
        (li.中文, li.英文, li.日文) = (new Sprite { name = "zh" }, new Sprite { name = "en" }, new Sprite { name = "ja" });
        Host.Frame(0.25f);
        Assert.Equal(text, title.text);
        Assert.Equal(sprite, image.sprite.name);
    }

    [Fact]
    public void Loading_ActivatesSceneAfterCountAndOneSecond()
    {
        Add<Loading>("Loading").loadscene = 2;
        // A frame that never ends means the count spins without yielding.
        Assert.True(Task.Run(() => Frames(104, 0.5f)).Wait(5000));
        // 104 frames of 0.5 s, 52 s in all, are not yet enough. The 105th frame activates scene 2.
        Assert.NotEqual(2, Host.Scene);
        Host.Frame(0.5f);
        Assert.Equal(2, Host.Scene);
    }

    [Fact]
    public void MonsterAR_FirstFindRevealsSavesAndNotifies()
    {
        var ar = Marker("Ghost");
        var part = Obj("Body", 0, ar.MonsterObj);
        var renderer = part.AddComponent<Renderer>();
        var collider = part.AddComponent<Collider>();
        var canvas = part.AddComponent<Canvas>();
        // All three start off, so the test shows that a find turns them on.
        renderer.enabled = collider.enabled = canvas.enabled = false;

        See(ar, TrackableBehaviour.Status.DETECTED);
        Assert.True(ar.MonsterObj.activeSelf);
        Assert.Equal("Open", ar.Monster_Animator.State(0));
        Assert.Equal(new[] { ar.Audio }, ar.SFX.played);
        Assert.Equal(1, PlayerPrefs.GetInt("Ghost", 0));
        Assert.True(renderer.enabled && collider.enabled && canvas.enabled);
        Assert.True(ar.Get.activeSelf);
        // The notice is still on at 1.5 s and gone by 2 s.
        Frames(1, 1.5f);
        Assert.True(ar.Get.activeSelf);
        Frames(1, 0.5f);
        Assert.False(ar.Get.activeSelf);

        See(ar, TrackableBehaviour.Status.NO_POSE);
        Assert.False(ar.MonsterObj.activeSelf);
    }

    [Fact]
    public void SelfieGhost_RevealsThroughTheOpener()
    {
        var ar = Marker("自拍鬼");
        ar.OpenObj = Obj("Open", 0, null, false);
        var opener = ar.OpenObj.AddComponent<Monster_自拍鬼開場>();
        opener.WhiteBG = Obj("WhiteBG", 0, null, false);
        opener.本尊 = Obj("本尊", 0, null, false);
        opener.Light = Obj("Light", 0, null, false);
        opener.Render = Add<SkinnedMeshRenderer>("Mesh");
        opener.Material = new Material { name = "lit" };

        See(ar, TrackableBehaviour.Status.TRACKED);
        Assert.True(ar.OpenObj.activeSelf);
        // A marker with OpenObj shows the opener, not the model, while the save and the sound
        // still happen.
        Assert.False(ar.MonsterObj.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("自拍鬼", 0));
        Assert.Equal(new[] { ar.Audio }, ar.SFX.played);

        // The opener's material and light come on at the tenth frame and WhiteBG and 本尊 at the
        // eleventh. After that the opener is destroyed.
        Frames(9);
        Assert.Null(opener.Render.material);
        Assert.False(opener.Light.activeSelf);
        Frames(1);
        Assert.Same(opener.Material, opener.Render.material);
        Assert.True(opener.Light.activeSelf);
        Assert.False(opener.WhiteBG.activeSelf);
        Frames(1);
        Assert.True(opener.WhiteBG.activeSelf && opener.本尊.activeSelf);
        // Uses the stub's bool operator, which is false once the object is destroyed.
        Assert.False(opener);
    }

    [Fact]
    public void MonsterInteract_TapPlaysAPairOnlyFromIdle()
    {
        var mi = Ghost(2);

        Tap(0);
        var state = mi.Monster_Animator.State(0);
        // Either clip of the pair may be picked, and the sound index follows the state.
        Assert.Contains(state, new[] { "Ani01", "Ani02" });
        Assert.Equal(new[] { mi.Audio[state == "Ani01" ? 0 : 1] }, mi.SFX.played);
        Assert.False(mi.IdleSFX.enabled);
        Tap(0);
        // A tap while a clip plays does nothing.
        Assert.Single(mi.SFX.played);

        // Going back to Idle stands for the clip's end, and the next frame turns the idle sound on
        // again.
        mi.Monster_Animator.Play("Idle", 0, 0);
        Host.Frame(0.25f);
        Assert.True(mi.IdleSFX.enabled);
    }

    [Fact]
    public void SocketMonster_PlugTogglesPowerAndBodyChangesScreen()
    {
        // The parts stand 2 units apart, beyond the half-unit reach of the stub raycast, so each
        // tap position meets one part.
        var body = Part("Body", 0, "插座怪_body");
        Part("插頭", 2);
        var bet = body.AddComponent<MonsterBet_interact>();
        bet.camera = Cam();
        bet.Monster_Animator = body.AddComponent<Animator>();
        bet.ScreenMaterial = new Material();
        bet.Texture = Enumerable.Range(0, 5).Select(i => new Texture { name = "t" + i }).ToArray();
        bet.SFX = Add<AudioSource>("SFX");
        bet.IdleSFX = Add<AudioSource>("IdleSFX");
        bet.Audio = Clips(2);

        Tap(0);
        // A powered body tap shows one of the first four textures. The fifth is the unpowered
        // screen.
        Assert.Contains(bet.ScreenMaterial.mainTexture, bet.Texture.Take(4));

        Tap(2);
        Assert.False(bet.Monster_Animator.GetBool("Electricity"));
        Assert.Same(bet.Texture[4], bet.ScreenMaterial.mainTexture);
        Assert.Equal(new[] { bet.Audio[0] }, bet.SFX.played);
        Assert.False(bet.IdleSFX.enabled);
        Tap(0);
        // Without power, a body tap leaves the screen alone.
        Assert.Same(bet.Texture[4], bet.ScreenMaterial.mainTexture);

        Tap(2);
        Assert.True(bet.Monster_Animator.GetBool("Electricity"));
        // Power back restores the first texture, plays Audio[1] and turns the idle sound on.
        Assert.Same(bet.Texture[0], bet.ScreenMaterial.mainTexture);
        Assert.Equal(bet.Audio[1], bet.SFX.played.Last());
        Assert.True(bet.IdleSFX.enabled);
    }

    [Fact]
    public void EyeMonster_SidesFromIdleAndEyesOnTheirOwnLayers()
    {
        Part("Right", 0);
        Part("Left", 2);
        Part("Eye", 4, "Eye01");
        Part("Eye", 6, "Eye03");
        var eye = Add<MonsterEye_interact>("Eyes");
        eye.camera = Cam();
        eye.Monster_Animator = eye.gameObject.AddComponent<Animator>();
        eye.SFX = Add<AudioSource>("SFX");
        eye.Audio = Clips(9);
        var animator = eye.Monster_Animator;

        Tap(0);
        Assert.Equal("Ani01", animator.State(0));
        // Left is ignored while Ani01 plays.
        Tap(2);
        Assert.Equal("Ani01", animator.State(0));
        animator.Play("Idle", 0, 0);
        Tap(2);
        Assert.Equal("Ani02", animator.State(0));
        animator.Play("Idle", 0, 0);
        Tap(4);
        Assert.Equal("Ani03", animator.State(0));
        // Eye taps play on the eye's own layer, so Ani03 on layer 0 does not hold them back.
        Tap(6);
        Assert.Equal("Eye03", animator.State(3));
        Assert.Equal(new[] { eye.Audio[0], eye.Audio[0], eye.Audio[1], eye.Audio[3] }, eye.SFX.played);
    }

    [Fact]
    public void HangingHead_FootAndHeadFromIdle()
    {
        Part("Foot", 0, "垂頭鬼_Foot");
        Part("Head", 2, "垂頭鬼_Head");
        var head = Add<MonsterHead_interact>("垂頭鬼");
        head.camera = Cam();
        head.Monster_Animator = head.gameObject.AddComponent<Animator>();
        head.SFX = Add<AudioSource>("SFX");
        head.Audio = Clips(2);

        Tap(0);
        Assert.Equal("Ani01", head.Monster_Animator.State(0));
        Tap(2);
        Assert.Equal("Ani01", head.Monster_Animator.State(0));
        head.Monster_Animator.Play("Idle", 0, 0);
        Tap(2);
        Assert.Equal("Ani02", head.Monster_Animator.State(0));
        Assert.Equal(head.Audio, head.SFX.played);
    }

    [Fact]
    public void Mouse_ThreePartsFromIdle()
    {
        Part("Head", 0, "小老鼠_頭");
        Part("Hand", 2, "小老鼠_手");
        Part("Low", 4, "小老鼠_下");
        var mice = Add<MonsterMice_interact>("小老鼠");
        mice.camera = Cam();
        mice.Monster_Animator = mice.gameObject.AddComponent<Animator>();
        mice.SFX = Add<AudioSource>("SFX");
        mice.IdleSFX = Add<AudioSource>("IdleSFX");
        mice.Audio = Clips(3);
        var animator = mice.Monster_Animator;

        Tap(0);
        // The head plays Open with Audio[2] and stops the idle sound.
        Assert.Equal("Open", animator.State(0));
        Assert.False(mice.IdleSFX.enabled);
        Tap(2);
        Assert.Equal("Open", animator.State(0));
        animator.Play("Idle", 0, 0);
        Tap(2);
        Assert.Equal("Ani01", animator.State(0));
        animator.Play("Idle", 0, 0);
        Tap(4);
        Assert.Equal("Ani02", animator.State(0));
        Assert.Equal(new[] { mice.Audio[2], mice.Audio[0], mice.Audio[1] }, mice.SFX.played);
        animator.Play("Idle", 0, 0);
        Host.Frame(0.25f);
        Assert.True(mice.IdleSFX.enabled);
    }

    [Fact]
    public void LightSwitch_TapTogglesMaterialAndLight()
    {
        var lamp = Part("Lamp", 0).AddComponent<Monster_LightOff>();
        lamp.camera = Cam();
        lamp.Render = Add<SkinnedMeshRenderer>("Mesh");
        lamp.Material = new[] { new Material { name = "lit" }, new Material { name = "dark" } };
        lamp.Light = Obj("Light");

        Tap(0);
        Assert.Same(lamp.Material[1], lamp.Render.material);
        Assert.False(lamp.Light.activeSelf);
        Tap(0);
        Assert.Same(lamp.Material[0], lamp.Render.material);
        Assert.True(lamp.Light.activeSelf);
    }

    [Theory]
    [InlineData(0, "鬼", "會嚇人")]
    [InlineData(1, "Ghost", "Scares")]
    [InlineData(2, "お化け", "驚かす")]
    public void Gallery_UnlocksFoundMonsterAndPreviewsIt(int language, string name, string intro)
    {
        Language.language = language;
        var locked = new Sprite { name = "locked" };
        var unlocked = new Sprite { name = "unlocked" };
        var gallery = Gallery("Ghost", locked, unlocked);
        var m = gallery.monster;
        (m.Name, m.Name_英, m.Name_日) = ("鬼", "Ghost", "お化け");
        (m.Introduce, m.Introduce_英, m.Introduce_日) = ("會嚇人", "Scares", "驚かす");
        Host.Frame(0.25f);
        Assert.Same(locked, gallery.GetComponent<Image>().sprite);
        Assert.False(gallery.GetComponent<Button>().interactable);

        // Same name as the gallery entry, so the find's save unlocks it.
        See(Marker("Ghost"), TrackableBehaviour.Status.TRACKED);
        // The gallery picks up the save on the next frame.
        Host.Frame(0.25f);
        Assert.True(m.Get);
        Assert.Same(unlocked, gallery.GetComponent<Image>().sprite);
        Assert.True(gallery.GetComponent<Button>().interactable);

        gallery.ShowUI = Obj("ShowUI", 0, null, false);
        gallery.monsterObj = Obj("Model", 0, null, false);
        gallery.monsterName = Add<Text>("Name");
        gallery.monsterAbout = Add<Text>("About");
        gallery.ShowBg = new Sprite { name = "bg" };
        gallery.ShowFlow = Add<Image>("Flow");
        gallery.BackBtn = new[] { Obj("Back"), Obj("BackToGallery", 0, null, false) };
        gallery.PreviewMonster();
        Assert.True(gallery.ShowUI.activeSelf && gallery.monsterObj.activeSelf);
        Assert.False(gallery.BackBtn[0].activeSelf);
        Assert.True(gallery.BackBtn[1].activeSelf);
        Assert.Same(gallery.ShowBg, gallery.ShowFlow.sprite);
        Assert.Equal(name, gallery.monsterName.text);
        Assert.Equal(intro, gallery.monsterAbout.text);
    }

    [Fact]
    public void Grandma_ShowsOnlyWhenAllSevenAreUnlocked()
    {
        // The entry names double as the PlayerPrefs keys set below.
        var buttons = Enumerable.Range(0, 7).Select(i => Gallery("M" + i, new Sprite(), new Sprite())).ToArray();
        var grandma = Add<Illustration_GrandMa>("Gallery");
        grandma.Monster_Btn = buttons.Select(b => b.GetComponent<Button>()).ToArray();
        grandma.Grandma_obj = Obj("Grandma");
        // Six of seven is not enough.
        for (int i = 0; i < 6; i++) PlayerPrefs.SetInt("M" + i, 1);
        Host.Frame(0.25f);
        Assert.False(grandma.Grandma_obj.activeSelf);
        PlayerPrefs.SetInt("M6", 1);
        Host.Frame(0.25f);
        Assert.True(grandma.Grandma_obj.activeSelf);
    }

    [Fact]
    public void Turntable_TurnsChosenModelWhileHeld()
    {
        var rotate = Add<MonsterRotate>("Turntable");
        rotate.Monster = new[] { Obj("M0"), Obj("M1") };
        rotate.chooseMonster(1);
        rotate.OnPointerDown(1);
        Frames(3);
        // Three held frames give 6°, direction 0 takes 2° back in one frame, and frames after
        // OnPointerUp add nothing. Only the chosen model turns.
        Assert.Equal(6, rotate.Monster[1].transform.eulerAngles.y);
        rotate.OnPointerUp();
        Frames(2);
        Assert.Equal(6, rotate.Monster[1].transform.eulerAngles.y);
        rotate.OnPointerDown(0);
        Frames(1);
        Assert.Equal(4, rotate.Monster[1].transform.eulerAngles.y);
        Assert.Equal(0, rotate.Monster[0].transform.eulerAngles.y);
    }

    [Fact]
    public void SoundSetting_TogglesAreSharedByEveryInstance()
    {
        SoundSetting Panel()
        {
            var s = Add<SoundSetting>("Sound");
            s.BGM = Add<AudioSource>("BGM");
            s.VFX = Add<AudioSource>("VFX");
            s.Icon = new[] { Add<Image>("BGMOn"), Add<Image>("VFX"), Add<Image>("BGMOff") };
            s.Icon_Sprite = Enumerable.Range(0, 4).Select(i => new Sprite { name = "s" + i }).ToArray();
            return s;
        }
        var a = Panel();
        var b = Panel();
        Host.Frame(0.25f);
        Assert.True(b.BGM.enabled && b.VFX.enabled && b.Icon[0].gameObject.activeSelf);
        Assert.False(b.Icon[2].gameObject.activeSelf);
        Assert.Same(b.Icon_Sprite[2], b.Icon[1].sprite);

        // Switching on a also switches b, so the setting lives in shared state rather than in the
        // panel.
        a.BGMSet();
        a.VFXSet();
        Host.Frame(0.25f);
        Assert.False(b.BGM.enabled || b.VFX.enabled || b.Icon[0].gameObject.activeSelf);
        Assert.True(b.Icon[2].gameObject.activeSelf);
        Assert.Same(b.Icon_Sprite[3], b.Icon[1].sprite);
    }

    [Fact]
    public void Video_MutesBgmOffersSkipAndClosesAtItsEnd()
    {
        var video = PlayVideo("Intro");
        // BGM is off from the first second. Skip appears between 5 and 6 s, and the video closes
        // by 8 s, bringing BGM back.
        Frames(1, 1);
        Assert.False(video.BGM.activeSelf);
        Frames(4, 1);
        Assert.False(video.Skip.activeSelf);
        Frames(1, 1);
        Assert.True(video.Skip.activeSelf);
        Assert.True(video.gameObject.activeSelf);
        Frames(2, 1);
        Assert.False(video.gameObject.activeSelf);
        Assert.True(video.BGM.activeSelf);
    }

    [Fact]
    public void OpenUrl_HandsTheFanPageToThePlatform()
    {
        Add<OpenUrl>("Fan").Url();
        Assert.Equal("https://fanpage.example/gallery-page/", Host.OpenedUrl);
    }

    [Theory]
    [InlineData(0.75f, 8f)]
    [InlineData(0.5f, 9.8f)]
    [InlineData(0.5625f, 8f)]
    public void ScreenMatch_SizeFollowsAspect(float aspect, float size)
    {
        var cam = Cam();
        cam.aspect = aspect;
        cam.gameObject.AddComponent<Screen_Match>().cam = cam;
        Host.Frame(0.25f);
        Assert.Equal(size, cam.orthographicSize);
    }
}
