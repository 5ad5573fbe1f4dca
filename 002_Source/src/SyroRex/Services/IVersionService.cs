/*
 * Declares one call, GetVersion, that returns a version as a string.
 */
namespace SyroRex.Services
{
    public interface IVersionService
    {
        string GetVersion();
    }
}
