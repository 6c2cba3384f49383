namespace SL_Anim_Toggle_Tool.Model
{
    /// <summary>
    /// Controls which aggressive tags can be edited; values are ordered from least to most access.
    /// </summary>
    public enum TagEditingModeE
    {

        None,
        //Can edit the aggresive Tag
        Aggressive,
        //Can edit the aggresive and AggressiveDefault Tag
        Full,

    }

}
