/*
 * Declares the SpinnerViewModel class, which has no members.
 */
namespace ControlLib
{
    class SpinnerViewModel
    {
        
    }
}
