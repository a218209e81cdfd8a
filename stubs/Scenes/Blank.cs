// Stands in for the art of the scenes and prefabs: blank placeholder sprites and textures of one size.
using UnityEngine;

public static class Blank
{
    public const int Size = 64;

    public static Texture2D Texture()
    {
        return new Texture2D(Size, Size);
    }

    public static Sprite Sprite(string name = "blank")
    {
        Sprite s = UnityEngine.Sprite.Create(Texture(), new Rect(0, 0, Size, Size), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }
}
