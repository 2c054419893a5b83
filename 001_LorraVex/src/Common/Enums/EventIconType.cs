namespace LorraVex.Common.Enums
{
    public enum EventIconType
    {
        /// <summary>
        /// None is 0, the default value of this type.
        /// </summary>
        None,
        DownTriangleRRedFill,
        DownTriangle,
        DownTriangleFill,
        UpTriangle,
        UpTriangleFill,
        Triangle,
        RightTriangle,
        LeftTriangle,
        SmallCircleFill,
        LargeCircle,
        LargeCircleFilled,
        Diamond,
        DiamondFill,
        Cross,
        Plus,
        Star,
        Square,
        SquareFill,
        // Red up arrow, sleep point and received text message markers of the event plot. No file
        // gives their values: the next ones are assigned.
        UpArrow,
        PointSleep,
        RecievedTextMessage
    }
}
