namespace SyroRex.Model.AromaPreSelect
{
    public enum AromaPreSelect
    {
        Standard,
        /// <summary>The standard aroma of the recipes.</summary>
        Milano = Standard,
        Arezzo,
        Torino
    }
}
