using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers that make in code what Unity's scene and prefab files held: objects with their names,
/// tags, layers, children, colliders and inspector fields.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, int layer = -1)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        if (layer >= 0) go.layer = layer;
        return go;
    }

    /// <summary>An inactive template that Instantiate copies, as a prefab asset would be.</summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static T Text<T>(string name, GameObject parent, string text = "") where T : TMPro.TMP_Text
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        T t = go.AddComponent<T>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Fills what the inspector held and the scene builder did not set: a null reference field of a
    /// game script gets the descendant of the same name, a blank asset (clip, sprite, material) or,
    /// for arrays, an empty array (Unity never leaves serialized arrays null); strings get "".
    /// </summary>
    public static void Fill(GameObject root)
    {
        foreach (Component c in root.GetComponents<Component>())
            if (c is MonoBehaviour && c.GetType().Assembly.GetName().Name == "Assembly-CSharp")
                FillFields(c);
        for (int i = 0; i < root.transform.childCount; i++) Fill(root.transform.GetChild(i).gameObject);
    }

    static void FillFields(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // The camera's Music is left unassigned, as in the levels: CameraPos then picks a track.
            if (f.GetValue(c) != null || f.IsInitOnly || c is CameraPos && f.Name == "Music") continue;
            Type ft = f.FieldType;
            if (ft == typeof(string)) f.SetValue(c, "");
            else if (ft.IsArray) f.SetValue(c, Blanks(ft.GetElementType(), f.Name));
            else if (IsAsset(ft)) f.SetValue(c, Blank(ft, f.Name));
            else if (typeof(GameObject).IsAssignableFrom(ft) || typeof(Component).IsAssignableFrom(ft))
            {
                Transform found = FindDeep(c.transform, f.Name);
                if (!found) continue;
                if (ft == typeof(GameObject)) f.SetValue(c, found.gameObject);
                else if (ft == typeof(Transform)) f.SetValue(c, found);
                else
                {
                    Component comp = found.gameObject.GetComponent(ft);
                    if (comp) f.SetValue(c, comp);
                }
            }
        }
    }

    static bool IsAsset(Type t)
    {
        return t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Material) || typeof(Texture).IsAssignableFrom(t);
    }

    static Array Blanks(Type element, string name)
    {
        // Clip, sprite and material lists get a few blank entries: the scripts pick among them.
        Array a = Array.CreateInstance(element, IsAsset(element) ? 4 : 0);
        for (int i = 0; i < a.Length; i++) a.SetValue(Blank(element, name + i), i);
        return a;
    }

    static object Blank(Type t, string name)
    {
        UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
        o.name = name;
        return o;
    }

    public static Transform FindDeep(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.name == name) return c;
            Transform d = FindDeep(c, name);
            if (d) return d;
        }
        return null;
    }
}
