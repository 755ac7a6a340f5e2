// Small helpers the scene builders share: objects, UI pieces wired to their handlers, prefabs,
// blank placeholder art and animator states.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
    // A new object under parent (or a root), active or not.
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Make(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Make(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    // A prefab: a root kept out of the scene, only there to be copied by Instantiate.
    public static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        Engine.MakePrefab(go);
        return go;
    }

    public static Text MakeText(string name, GameObject parent, string text = "", bool active = true)
    {
        Text view = Make(name, parent, active).AddComponent<Text>();
        view.text = text;
        return view;
    }

    public static Image MakeImage(string name, GameObject parent, bool active = true)
    {
        Image image = Make(name, parent, active).AddComponent<Image>();
        image.sprite = Blank<Sprite>(name);
        return image;
    }

    public static Button MakeButton(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        Button button = Make(name, parent, active).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // Blank placeholder art, sound and materials.
    public static T Blank<T>(string name) where T : Object, new()
    {
        T asset = new T();
        asset.name = name;
        return asset;
    }

    public static AudioClip[] Clips(string prefix, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = Blank<AudioClip>(prefix + i);
        return clips;
    }

    public static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = Blank<Sprite>(prefix + i);
        return sprites;
    }

    // An animator on go with its own controller; states are added to the returned controller.
    public static AnimatorController Animate(GameObject go, string entryState = null)
    {
        Animator anim = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        anim.controller = new AnimatorController();
        anim.controller.entryState = entryState;
        return anim.controller;
    }

    public static SphereCollider Sphere(GameObject go, float radius, bool isTrigger = true)
    {
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return collider;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger = true)
    {
        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = isTrigger;
        return collider;
    }
}
