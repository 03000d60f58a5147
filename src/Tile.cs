/*
 * Parses one tile code into style, model, road format and rotation. The layout is a style letter,
 * a two-digit model, a separator, a two-digit format, a separator, then the rotation digits. For
 * example, "F02-03-90" gives farm, model 2, format 3, rotation 90.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Tile
{
    public string code;
    public string style;
    public int styleModel;
    public int format;
    public int rotation;

    public TileFormat tileFormat;

    Dictionary<char, string> styles;

    public Tile(string code)
    {
        this.code = "C01-0";
        this.style = "city";
        this.styleModel = 1;
        this.format = 1;
        styles = new Dictionary<char, string>
        {
            { 'C', "city" },
            { 'F', "farm" },
            { 'B', "beach" },
            { 'L', "lake" },
        };

        this.code = code;
        // The first letter must be C, F, B or L. Any other letter throws KeyNotFoundException.
        style = styles[code[0]];
        styleModel = int.Parse(code.Substring(1, 2));
        format = int.Parse(code.Substring(4, 2));
        // Substring(7) takes every remaining character, so rotations of any digit length parse.
        rotation = int.Parse(code.Substring(7));

        tileFormat = new TileFormat(format);
    }

    public override string ToString()
    {
        return string.Format("Style: {0}{1}, Format: {2}, Rotation: {3}\nTileFormat: {4}\n", style, styleModel, format, rotation, tileFormat);
    }
}
