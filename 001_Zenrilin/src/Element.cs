/*
 * Holds inspector-set colours for element ids and maps each id to a display colour and to a short
 * two-letter code. Ids 1 to 6 have explicit cases, and any other id falls back to black and "bk".
 */
using UnityEngine;

public class Element : Singleton<Element> 
{
    public Color pink;
    public Color green;
    public Color orange;
    public Color blue;
    public Color black;
    public Color white;
    /// <summary>
    /// Example: elementId 4 returns blue; 0 or 7 hit the default and return black.
    /// </summary>
    public Color GetColorByElement(int elementId)
    {
        switch (elementId)
        {
            case 1:
                return pink;
            case 2:
                return green;
            case 3:
                return orange;
            case 4:
                return blue;
            case 5:
                return white;
            case 6:
                return black;
            default:
                return black;
        }       
    }

    /// <summary>
    /// Returns a two-letter code per element id. Unlisted ids get the same code as id 5, for
    /// example 9 returns "bk".
    /// </summary>
    public string GetColorIndicatorByElement(int elementId)
    {
        switch (elementId)
        {
            case 1:
                return "re";
            case 2:
                return "gr";
            case 3:
                return "ye";
            case 4:
                return "bl";
            case 5:
                return "bk";
            case 6:
                return "wh";
            default:
                return "bk";
        }
    }
}
