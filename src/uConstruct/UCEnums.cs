/*
 * Enumerations for the building system: axes, socket anchor directions plus a center, saving path
 * kinds, AOI grouping modes, setting categories and placement restriction modes.
 */
namespace uConstruct
{
    public enum Axis
    {
        X,
        Y,
        Z
    }

    public enum SocketPositionAnchor
    {
        //Directions
        Right, Left, Forward, ForwardRight, ForwardLeft, Back, BackRight, BackLeft, Up, Down,
        //Edges
        Center
    }

    public enum SavingPathType
    {
        Persistent,
        Data
    }

    public enum UCAOIMethod
    {
        PerGroup,
        PerBuilding
    }

    public enum UCSettingCategories
    {
        Saving,
        General,
        Conditions,
        Sockets,
        Blueprints,
        Utilities,
        Templates,
        Prefabs,
        Physics,
        Threading,
        Batching,
        AOI
    }

    public enum PlacingRestrictionType
    {
        /// <summary>
        /// Values start at 1, so default(PlacingRestrictionType), which is 0, matches neither named
        /// member.
        /// </summary>
        SocketBased = 1,
        FreelyBased = 2
    }
}
