/*
 * Extension methods that return the width and height of a UISprite's outer rectangle, read from
 * its atlas sprite entry.
 */
using UnityEngine;

public static class CSUISprite {
    public static float GetOuterWidth(this UISprite sprite) {
        return sprite.GetAtlasSprite().outer.width;
    }
 
    public static float GetOuterHeight(this UISprite sprite) {
        return sprite.GetAtlasSprite().outer.height;
    }
}
