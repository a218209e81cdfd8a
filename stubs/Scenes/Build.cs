// Stands in for the Unity editor's hierarchy: small helpers the scene and prefab builders share.
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    // a new object under parent (a root when parent is null), shown or hidden;
    // under a UI object it is a UI object too (a RectTransform), as in the editor
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        return Make(name, parent, active, parent is RectTransform);
    }

    // a new UI object (with a RectTransform)
    public static GameObject UI(string name, Transform parent = null, bool active = true)
    {
        return Make(name, parent, active, true);
    }

    // a new object carrying a component of type T (UI components make UI objects)
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        bool ui = parent is RectTransform || typeof(T).Namespace == "UnityEngine.UI";
        return Make(name, parent, active, ui).AddComponent<T>();
    }

    // a UI object with a Button calling click (when given)
    public static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction click = null)
    {
        Button b = Add<Button>(name, parent);
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    // an input field with its Text (and a Placeholder, where a script reads it)
    public static InputField Field(string name, Transform parent, bool placeholder = false)
    {
        InputField f = Add<InputField>(name, parent);
        f.textComponent = Add<Text>("Text", f.transform);
        if (placeholder) f.placeholder = Add<Text>("Placeholder", f.transform);
        return f;
    }

    static GameObject Make(string name, Transform parent, bool active, bool ui)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }
}
