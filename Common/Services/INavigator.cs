/*
 * Closes a window given its instance; Host only prints the instance's type name.
 */
namespace Common.Services
{
    public interface INavigator
    {
        void CloseByInstance(object instance);
    }
}
