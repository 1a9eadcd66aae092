// The scenes Unity would load, built in code: each places the game's own components where their
// code expects them, wires the references between them and leaves the popups inactive until
// opened. Missing art stays a blank placeholder; nothing beyond what the code looks up.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, Loading);
        Host.RegisterScene(1, Menu);
        Host.RegisterScene(2, Level);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static UIEventListener Button(string name, Transform parent, bool active = true)
    {
        return Add<UIEventListener>(name, parent, active);
    }

    /// <summary>Scene 0: the loading screen and the objects that live across scenes.</summary>
    static void Loading()
    {
        var root = Obj("Loading", null).transform;
        GameInfo info = root.gameObject.AddComponent<GameInfo>();
        info.Version = "1.0";
        info.Ui = Obj("Ui", root, false);
        info.Label = Label("Label", info.Ui.transform);
        info.LabelLoadingPersent = Label("LabelLoadingPersent", info.Ui.transform);
        info.LoadingSprite = Add<UISprite>("LoadingSprite", info.Ui.transform);
        info.Error = Obj("Error", root, false);
        info.errorClose = Button("errorClose", info.Error.transform);
        info.ErrorConnect = Obj("ErrorConnect", root, false);
        info.errorCloseConnect = Button("errorCloseConnect", info.ErrorConnect.transform);

        AudioManager audio = Add<AudioManager>("AudioManager", null);
        audio.Clips = new AudioClip[39];
        for (int i = 0; i < audio.Clips.Length; i++) audio.Clips[i] = new AudioClip { name = "clip" + i };
        Add<AdMobController>("AdMobController", null);
        Add<CharboostEvents>("CharboostEvents", null);
        Add<SaveBehaviour>("SaveBehaviour", null);
    }
}
