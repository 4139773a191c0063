/*
 * Gives PasswordBox a Select(start, length) extension by finding its non-public instance Select
 * method through reflection and invoking it.
 */
using System.Reflection;
using System.Windows.Controls;

namespace ControlLib.Extensions;

public static class PasswordBoxExtensions
{
    public static void Select(this PasswordBox PwdBox, int start, int length)
    {
        var selection = typeof(PasswordBox).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance);
        selection.Invoke(PwdBox, new object[] { start, length });
    }
}
