/*
 * Palette asset that recolors the game's materials in place. SetColorPalette copies the LevelColor
 * entry for a level into the materials. SetGrayScale replaces the collectable and hole colors with
 * fixed grays and brightens the ground. Because the material assets are edited directly, every
 * renderer that uses them changes at once.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameColors", menuName = "GameColors", order = 1)]
public class GameColors : ScriptableObject
{
    public LevelColor[] colors;
    public Material collectable1;
    public Material collectable2;
    public Material hole1;
    public Material hole2;
    public Material ground;
    public Material death;
    public Material deathHoleBomb;
    public Material grass;
    public Material grassBorder;
    public Material deathZone;
    public Color deathZoneColor;

    public void SetColorPalette(int level)
    {
        // Levels cycle through the palette starting from level 1; with 4 entries, level 5 gives
        // (5-1)%4 = 0, the first entry.
        int colorIndex = (level - 1) % (colors.Length);

        ground.color = colors[colorIndex].ground;
        collectable1.color = colors[colorIndex].collectable1;
        collectable2.color = colors[colorIndex].collectable2;
        hole1.color = colors[colorIndex].hole1;
        hole2.color = colors[colorIndex].hole2;
        grass.color = grassBorder.color = colors[colorIndex].grass;
        deathZone.color = grass.color * .8f;
    }

    public void SetGrayScale() {
        ground.color = ground.color * 1.1f;
        collectable1.color = HTMLToColor("#666666");
        collectable2.color = HTMLToColor("#999999");
        hole1.color = HTMLToColor("#7B7676");
        hole2.color = HTMLToColor("#9f9f9f");
    }

    public Color HTMLToColor(string  html) {
        Color color;
        ColorUtility.TryParseHtmlString(html, out color);
        return color;
    }
}
