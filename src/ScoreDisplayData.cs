/*
 * A data asset that maps score categories to a title and icon name, and companion types to a
 * texture. TotalScore is the display used when a category has no entry. Both lookups scan their
 * arrays in order and return the first match.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "ScoreDisplayData", menuName = "Fentera/Scores")]
public class ScoreDisplayData : ScriptableObject
{
    [System.Serializable]
    public struct DisplayData
    {
        public StringLink Title;
        public string IconSprite;
    }

    [System.Serializable]
    public struct ScoreDisplayItemData
    {
        public ScoreCategoryEnum Type;
        public DisplayData Display;
    }

    [System.Serializable]
    public struct CompanionData
    {
        public CompanionType Type;
        public Texture Texture;
    }

    public DisplayData  TotalScore;
    public CompanionData[] CompanionDataCollection;
    public ScoreDisplayItemData[] ScoreItemData;

    /// <summary>
    /// With duplicate categories the earliest entry wins, and an empty array always yields
    /// TotalScore.
    /// </summary>
    public DisplayData GetDisplay(ScoreCategoryEnum a_category)
    {
        foreach(var item in ScoreItemData)
        {
            if (item.Type == a_category)
            {
                return item.Display;
            }
        }

        return TotalScore;
    }

    /// <summary>
    /// Returns null when no entry matches, so callers must handle a missing texture.
    /// </summary>
    public Texture GetTextureForCompanion(CompanionType a_type)
    {
        foreach (var item in CompanionDataCollection)
        {
            if (item.Type == a_type)
            {
                return item.Texture;
            }
        }

        return null;
    }
}
