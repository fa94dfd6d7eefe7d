// The example's scene-building helpers: they lay out objects, names, tags and button wiring as a
// Unity scene file would, for the scene builders that the host registers.
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    // Finds or creates each name of the path under parent (no parent: the first name is a new
    // scene root); the last object is left inactive when active is false.
    public static GameObject Node(GameObject parent, string path, bool active = true)
    {
        GameObject current = parent;
        foreach (string name in path.Split('/'))
        {
            Transform found = current == null ? null : current.transform.Find(name);
            if (found != null)
            {
                current = found.gameObject;
                continue;
            }
            var child = new GameObject(name);
            if (current != null)
                child.transform.SetParent(current.transform, false);
            current = child;
        }
        if (!active)
            current.SetActive(false);
        return current;
    }

    public static T Add<T>(GameObject parent, string path, bool active = true) where T : Component
    {
        GameObject node = Node(parent, path, active);
        return node.GetComponent<T>() ?? node.AddComponent<T>();
    }

    public static GameObject Tagged(GameObject parent, string path, string tag)
    {
        GameObject node = Node(parent, path);
        node.tag = tag;
        return node;
    }

    public static Text Text(GameObject parent, string path, string text = "")
    {
        var label = Add<Text>(parent, path);
        label.text = text;
        return label;
    }

    // An image with the blank placeholder sprite of its path.
    public static Image Image(GameObject parent, string path, bool active = true)
    {
        var image = Add<Image>(parent, path, active);
        image.sprite = Resources.Load<Sprite>(path);
        return image;
    }

    // A button whose onClick calls method on target, as wired in the Unity editor; the wiring
    // follows the copy when the object is instantiated.
    public static Button Button(GameObject parent, string path, Object target, string method, object arg = null)
    {
        var button = Add<Button>(parent, path);
        if (target != null)
            button.onClick.AddPersistentListener(target, method, arg);
        return button;
    }
}
