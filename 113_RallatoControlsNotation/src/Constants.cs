/// <summary>
/// Enumerations for the previously chosen tool, the pen and eraser widths, and the ball or
/// rectangle pen tip that NotationSettings stores as tip positions.
/// </summary>
internal enum PreviouslySelectedOption
{
    penSelected,
    highlightSelected,
    eraserSelected
}

internal enum PenSize
{
    penSizeFine = 5,
    penSizeMedium = 30,
    penSizeThick = 55,
    penSizeMarker = 150
}

internal enum EraserWidths
{
    eraserSizeSmall = 50,
    eraserSizeMedium = 100,
    eraserSizeLarge = 150
}

internal enum InkPenTip
{
    IPT_BALL = 0,
    IPT_RECTANGLE = 1
}
