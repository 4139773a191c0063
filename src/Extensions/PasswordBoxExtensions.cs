using System.Reflection;
using System.Windows.Controls;

namespace ControlLib.Extensions;

public static class PasswordBoxExtensions
{
    /// <summary>
    /// Calls PasswordBox's non-public Select(int, int) through reflection, because no public
    /// selection method is available.
    /// </summary>
    public static void Select(this PasswordBox PwdBox, int start, int length)
    {
        // This instance is used only to look up the method; the call itself goes to PwdBox.
        var passwordReveal = new PasswordBox();
        var selection = passwordReveal.GetType().GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance);
        selection.Invoke(PwdBox, new object[] { start, length });
    }
}
