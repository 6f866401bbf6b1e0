/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
using System.Drawing.Printing;
using System.Printing;

namespace MivoNo.UserControls.WPF.Print.Classes
{
    class OSLayer
{
    
    #region Public Methods

    public OSLayer()
    {
    }
    #endregion


}
}
