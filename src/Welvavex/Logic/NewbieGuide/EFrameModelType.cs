namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Collider modes of Step_EnableColliders.type beyond the EColliderState values: the points
    /// model leaves the colliders of the opened frame as they are.
    /// </summary>
    public static class EFrameModelType
    {
        public const int ePointsModel = 3;
    }
}
