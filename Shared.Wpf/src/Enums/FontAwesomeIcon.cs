/*
 * Names the icons the library can draw. Each member carries an IconAttribute holding the text to
 * render in an icon font, and IconAttribute.GetIconUnicode returns that text for a given value.
 */
using Shared.Wpf.Attributes;

namespace Shared.Wpf.Enums;

/// <summary>
/// The numeric values follow declaration order, so inserting a member shifts every later value. A
/// member added without an Icon attribute yields an empty string from GetIconUnicode.
/// </summary>
public enum FontAwesomeIcon
{
    [Icon( "\uF021" )]
    ArrowsRotate,

    [Icon( "\uE2E1" )]
    ArrowTurnDownLeft,

    [Icon( "\uF04A" )]
    Backward,

    [Icon( "\uF049" )]
    BackwardFast,

    [Icon( "\uF048" )]
    BackwardStep,

    [Icon( "\uF0D7" )]
    CaretDown,

    [Icon( "\uF0D9" )]
    CaretLeft,

    [Icon( "\uF0DA" )]
    CaretRight,

    [Icon( "\uF0D8" )]
    CaretUp,

    [Icon( "\uF00C" )]
    Check,

    [Icon( "\uF323" )]
    ChevronsLeft,

    [Icon( "\uF053" )]
    ChevronLeft,

    [Icon( "\uF054" )]
    ChevronRight,

    [Icon( "\uF324" )]
    ChevronsRight,

    [Icon( "\uF058" )]
    CircleCheck,

    [Icon( "\uF06A" )]
    CircleExclamation,

    [Icon( "\uF059" )]
    CircleQuestion,

    [Icon( "\uF057" )]
    CircleXmark,

    [Icon( "\uF55A" )]
    DeleteLeft,

    [Icon( "\uF04E" )]
    Forward,

    [Icon( "\uF050" )]
    ForwardFast,

    [Icon( "\uF051" )]
    ForwardStep,

    [Icon( "\uF866" )]
    FontCase,

    [Icon( "\uF013" )]
    Gear,

    [Icon( "\uF085" )]
    Gears,

    [Icon( "\uE5EB" )]
    GearComplexCode,

    [Icon( "\uE5E9" )]
    GearComplex,

    [Icon( "\uE5E8" )]
    GearCode,

    [Icon( "\uF03A" )]
    List,

    [Icon( "\uF0CA" )]
    ListUl,

    [Icon( "\uF002" )]
    MagnifyingGlass,

    [Icon( "\uF044" )]
    PenToSquare,

    /// <summary>
    /// Plus carries a literal plus character instead of an escape sequence like the other members.
    /// </summary>
    [Icon( "+" )]
    Plus,

    [Icon( "\uE2B4" )]
    TrashXmark,

    [Icon( "\uF071" )]
    TriangleExclamation,

    [Icon( "\uF357" )]
    Up,

    [Icon( "\uF00D" )]
    Xmark,

    /// <summary>
    /// The last member has no trailing comma. A member added after it needs one inserted here.
    /// </summary>
    [Icon( "\uE59B" )]
    XmarkLarge
}
