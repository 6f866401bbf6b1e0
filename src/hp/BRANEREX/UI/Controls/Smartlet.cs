/*
 * Declares a scroll-to-top-or-bottom panel interface and an input-kind enum, repeated with the
 * same members in two namespaces, plus uint-backed layout-size and touch-phase enums.
 */
namespace hp.BRANEREX.UI.Controls
{
    internal interface IDirectManipulationPanel
    {
        void ScrollToTop();
        void ScrollToBottom();
    }

    public enum UserInputType
    {
        /// <summary>
        /// Undefined is the zero value, so an unset UserInputType reads as Undefined.
        /// </summary>
        Undefined,
        MouseWheel,
        MouseLeftButtonUp,
        Keyboard
    }

}
//=================
namespace hp.BRANEREX.UI.Toolkit.Controls
{
    /// <summary>
    /// A separate type from the same-named interface in hp.BRANEREX.UI.Controls; implementing one
    /// does not satisfy the other.
    /// </summary>
    internal interface IDirectManipulationPanel
    {
        void ScrollToTop();
        void ScrollToBottom();
    }

    public enum UserInputType
    {
        Undefined,
        MouseWheel,
        MouseLeftButtonUp,
        Keyboard
    }

}
//=================
namespace SmartCenter
{
    /// <summary>
    /// Members run from Idle at 0 to Large at 4, so larger sizes compare as greater.
    /// </summary>
    public enum LayoutState : uint
    {
        Idle,
        Minimum,
        Small,
        Medium,
        Large
    }

    public enum TouchState : uint
    {
        /// <summary>
        /// Up is 0, so a default TouchState is Up.
        /// </summary>
        Up,
        Down,
        Move
    }
}
