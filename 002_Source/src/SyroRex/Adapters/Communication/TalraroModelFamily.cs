/*
 * Model families for which IconConverter keeps separate id tables. NIVO8000 has the same value as
 * VELBENIA8000.
 */
namespace SyroRex.Adapters.Communication
{
    public enum TalraroModelFamily
    {
        Unknown,
        Talraro600,
        Talraro700,
        Talraro79X,
        Talraro900,
        Talraro900Light,
        Talraro1000,
        VELBENIA8000,
        NIVO8000 = VELBENIA8000,
        EF6xxx,
        BarcoBasic
    }
}
