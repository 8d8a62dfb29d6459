using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays objects out as a scene would, and resets the state that the scripts share.
/// </summary>
static class Lay
{
    public static void Fresh()
    {
        Host.SceneLoader = null;
        SceneManager.LoadScene(0);
        PlayerPrefs.DeleteAll();
        Language.language = 0;
        SoundSetting.BGM_state = SoundSetting.VFX_state = true;
    }

    public static GameObject Obj(string name, float x = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, bool active = true) where T : Component, new() => Obj(name, 0, null, active).AddComponent<T>();

    public static Camera Cam()
    {
        var cam = Add<Camera>("Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // A part of a monster that a tap can hit.
    public static GameObject Part(string name, float x, string tag = "Untagged", float z = 0)
    {
        var go = Obj(name, x);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<Collider>();
        return go;
    }

    public static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(i => new AudioClip { name = "clip" + i }).ToArray();

    public static void Frames(int n, float deltaTime = 0.25f)
    {
        for (int i = 0; i < n; i++) Host.Frame(deltaTime);
    }

    public static void Tap(float x) => Host.Tap(x, 0, 0.25f);

    // A marker with MonsterAR, and its monster below it, hidden until found.
    public static MonsterAR Marker(string monster)
    {
        var marker = Obj("Marker_" + monster);
        marker.AddComponent<TrackableBehaviour>().TrackableName = monster;
        var ar = marker.AddComponent<MonsterAR>();
        ar.MonsterObj = Obj(monster, 0, marker, false);
        ar.Monster_Animator = ar.MonsterObj.AddComponent<Animator>();
        ar.SFX = marker.AddComponent<AudioSource>();
        ar.Audio = new AudioClip { name = "found" };
        ar.Get = Obj("Get", 0, null, false);
        Host.Frame(0.25f);
        return ar;
    }

    // A monster with Monster_interact and that many clips.
    public static Monster_interact Ghost(int clips)
    {
        var monster = Part("Ghost", 0);
        var mi = monster.AddComponent<Monster_interact>();
        mi.camera = Cam();
        mi.Monster_Animator = monster.AddComponent<Animator>();
        mi.SFX = Add<AudioSource>("SFX");
        mi.IdleSFX = Add<AudioSource>("IdleSFX");
        mi.Audio = Clips(clips);
        return mi;
    }

    public static void See(MonsterAR ar, TrackableBehaviour.Status status) => ar.GetComponent<TrackableBehaviour>().SetStatus(status);

    // An 8 s video, hidden until it is played now.
    public static VideoCheck PlayVideo(string name)
    {
        var video = Add<VideoCheck>(name, false);
        video.VideoTime = 8;
        video.BGM = Obj("BGM");
        video.Skip = Obj("Skip", 0, null, false);
        video.gameObject.SetActive(true);
        return video;
    }

    // A gallery button for the Monster asset of that name.
    public static Illustration Gallery(string monster, Sprite locked, Sprite unlocked)
    {
        var button = Obj("Button_" + monster);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        var illustration = button.AddComponent<Illustration>();
        illustration.monsterBtn = new[] { locked, unlocked };
        illustration.monster = new Monster { name = monster };
        return illustration;
    }
}
