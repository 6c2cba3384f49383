/*
 * Holds the user's state for one SLAL source file. The constructor creates one
 * SLALUserAnimationData per animation, keyed by animation Id, and lookups go through that key.
 */
using SL_Anim_Toggle_Tool.Model.SLAL;
using System.Collections.Generic;
using System.Text.Json.Serialization;

public class SLALUserAnimationSetData
{
    public string SectionName { get; set; }
    public string FileName { get; set; }
    public Dictionary<string, SLALUserAnimationData> AnimationData { get; set; } = new Dictionary<string, SLALUserAnimationData>();

    /// <summary>
    /// Required for deserialization
    /// Do NOT use this constructor. Only here for deserialization
    /// </summary>
    [JsonConstructor]
    private SLALUserAnimationSetData()
    {
    }

    public SLALUserAnimationSetData(SLALFile slalSourceFile, string fileName)
    {
        FileName = fileName;
        SectionName = slalSourceFile.Name;
        foreach (AnimationData animationData in slalSourceFile.Animations)
        {
            // Add throws ArgumentException if two animations in the file share an Id.
            AnimationData.Add(animationData.Id, new SLALUserAnimationData(animationData));
        }
    }

    public SLALUserAnimationData GetAnimationToggle(string animationId)
    {
        // The indexer throws KeyNotFoundException for an unknown Id.
        return AnimationData[animationId];
    }
}
