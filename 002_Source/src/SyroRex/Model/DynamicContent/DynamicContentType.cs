/*
 * The two kinds of dynamic content source: Asset or Web.
 */
namespace SyroRex.Model.DynamicContent
{
    public enum DynamicContentType
    {
        Asset,
        Web
    }
}
