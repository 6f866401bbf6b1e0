/*
 * Declares internal enumerations for the print controls: the printing application, the content
 * kind, the scale direction, the print error category and the paper orientation. Members take
 * implicit values starting at zero.
 */
namespace MivoNo.UserControls.WPF.Print.Enumerations
{
    internal enum PrintApplicationEnum
    {
        Calendar, Notes, RecipeBox, None
    }

    internal enum PrintContentEnum
    {
        Visual, FlowDocument, ImageSource, UIElement, Uri, HTMLDocument, Unsupported
    }

    internal enum ScaleDirectionEnum
    {
        Horizontal, Vertical, Both, None
    }

    internal enum PrintExceptionsEnum
    {
        InvalidPrintQueueStatus, InvalidPrintTicketStatus, InvalidPrintContent
    }

    internal enum PaperOrientationEnum
    {
        Auto, Landscape, Portrait
    }
}
