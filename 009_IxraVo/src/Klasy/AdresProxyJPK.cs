/*
 * Exposes the configured JPK gate service address as a Uri. It also classifies that same setting
 * as production or test by comparing it with the two server addresses kept in Ustawienia.
 */
using System;
using IxraVo.JPK.Enums;
using WzoryDrukowUstawienia;

namespace IxraVo.Klasy
{
    public abstract class AdresProxyJPK
    {
        public static Uri GetApiAdres()
        {
            Uri returned;
            returned =
                new Uri(
                    IxraVo.Properties.Settings.Default.
                        IxraVo_JPK_GateService);
            return returned;
        }

        public static ServerType GetServerType()
        {
            // Stays UNKNOWN unless the setting matches one address exactly; production is checked
            // first, so it wins if both addresses are equal.
            ServerType returned = ServerType.UNKNOWN;
            // string.Compare without options is case-sensitive, so a difference in casing or a
            // trailing slash gives no match.
            if (string.Compare(Ustawienia.SerwerProdukcyjnyJPK,
                    Properties.Settings.Default.IxraVo_JPK_GateService) == 0)
            {
                returned = ServerType.PRODUCTION;
            }
            else if (string.Compare(Ustawienia.SerwerTestowyJPK, Properties.Settings.Default.IxraVo_JPK_GateService) == 0)
            {
                returned = ServerType.TEST;
            }

            return returned;
        }
    }
}
